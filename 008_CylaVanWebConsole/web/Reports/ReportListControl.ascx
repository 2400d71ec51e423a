<%@ Control Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Reports.ReportListControl" %>
<dx:ASPxLabel ID="m_lblTitle" runat="server" Font-Bold="true" />
<table id="mainTable" runat="server"></table>
