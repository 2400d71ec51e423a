<%@ WebHandler Language="C#" Class="CylaVan.WebConsole.Images1" %>
