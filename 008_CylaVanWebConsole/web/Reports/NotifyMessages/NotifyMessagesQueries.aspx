<%@ Page Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Reports.NotifyMessages.NotifyMessagesQueries" %>
<%@ Register TagPrefix="cv" TagName="ReportParams" Src="~/Reports/ReportParams.ascx" %>
<%@ Register TagPrefix="cv" TagName="CheckComboBox" Src="~/Controls/CheckComboBox.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Messages for period</title></head>
<body>
<form id="form1" runat="server">
  <cv:ReportParams ID="m_paramsNotifyMessages" runat="server" />
  <dx:ASPxLabel ID="m_lblFilter" runat="server" Text="Filter" />
  <table>
    <tr><td><dx:ASPxLabel ID="m_lblStartDate" runat="server" Text="Type:" /></td><td><dx:ASPxComboBox ID="m_cbTypes" runat="server"><Items><dx:ListEditItem Text="All" Value="0" /><dx:ListEditItem Text="Text messages" Value="4" /><dx:ListEditItem Text="Calls" Value="32" /><dx:ListEditItem Text="Location" Value="8" /><dx:ListEditItem Text="System" Value="16" /><dx:ListEditItem Text="Alarms" Value="8192" /></Items></dx:ASPxComboBox></td></tr>
    <tr><td><dx:ASPxLabel ID="m_lblFind" runat="server" Text="Text:" /></td><td><dx:ASPxTextBox ID="m_tbFilter" runat="server" /></td></tr>
  </table>
  <dx:ASPxButton ID="m_btnReport" runat="server" Text="Report" UseSubmitBehavior="false" OnClientClick="showReport(); return false;" />
</form>
<script>
  function val(id) { var e = document.getElementById(id); return e.type == 'checkbox' ? e.checked : encodeURIComponent(e.value); }
  function showReport() { window.open('NotifyMessagesResult.aspx?' + getDateParams() + '&type=' + val('m_cbTypes') + '&text=' + val('m_tbFilter')); }
</script>
</body>
</html>
