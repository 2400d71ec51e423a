<%@ Control Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Reports.BaseReportParams" %>
<h3><dx:ASPxLabel ID="m_lblTitle" runat="server" /></h3>
<dx:ASPxLabel ID="m_lblSelectData" runat="server" Text="Period" />
<table>
  <tr><td><dx:ASPxLabel ID="m_lblStartDate" runat="server" Text="From:" /></td>
      <td><dx:ASPxTimeEdit ID="m_teStart" runat="server" ClientInstanceName="boxStart" /></td></tr>
  <tr><td><dx:ASPxLabel ID="m_lblEndDate" runat="server" Text="To:" /></td>
      <td><dx:ASPxTimeEdit ID="m_teEnd" runat="server" ClientInstanceName="boxEnd" /></td></tr>
</table>
