<%@ Page Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Reports.ReportsPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Reports</title></head>
<body>
<form id="form1" runat="server">
  <dx:ASPxTreeList ID="m_treeReports" runat="server" ClientInstanceName="treeReports">
    <ClientSideEvents FocusedNodeChanged="function(s,e){location.href=s.GetFocusedNodeKey();}" />
  </dx:ASPxTreeList>
  <dx:ASPxPageControl ID="ASPxPageControl1" runat="server" />
</form>
</body>
</html>
