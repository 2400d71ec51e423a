<%@ Page Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.GetGpsData" %>
<!DOCTYPE html>
<html><head><title>GPS data</title></head><body><form id="form1" runat="server"></form></body></html>
