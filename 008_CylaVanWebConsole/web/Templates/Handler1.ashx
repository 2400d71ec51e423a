<%@ WebHandler Language="C#" Class="CylaVan.WebConsole.Templates.Handler1" %>
