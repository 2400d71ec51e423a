<%@ WebHandler Language="C#" Class="CylaVan.WebConsole.Ping" %>
