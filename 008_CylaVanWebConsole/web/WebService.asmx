<%@ WebService Language="C#" Class="CylaVan.WebConsole.RalreNexWebService" %>
