<%@ WebHandler Language="C#" Class="CylaVan.WebConsole.DataUpdate" %>
