<%@ WebHandler Language="C#" Class="CylaVan.WebConsole.Auth" %>
