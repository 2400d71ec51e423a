<%@ WebService Language="C#" Class="CylaVan.WebConsole.CustomData.MultiSpeak5.MultiSpeakService" %>
