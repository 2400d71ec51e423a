<%@ Application Language="C#" Inherits="CylaVan.WebConsole.Global" %>
