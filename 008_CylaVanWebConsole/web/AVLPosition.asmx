<%@ WebService Language="C#" Class="CylaVan.WebConsole.CustomData.AVLPosition" %>
