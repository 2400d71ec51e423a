<%@ Page Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Reports.DeviceIdleTimeDetail.DeviceIdleTimeDetail" %>
<%@ Register TagPrefix="cv" TagName="ReportParams" Src="~/Reports/ReportParams.ascx" %>
<%@ Register TagPrefix="cv" TagName="CheckComboBox" Src="~/Controls/CheckComboBox.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Idle time detailed</title></head>
<body>
<form id="form1" runat="server">
  <cv:ReportParams ID="m_paramsDeviceIdleDetail" runat="server" />
  <dx:ASPxLabel ID="m_lblFilter" runat="server" Text="Filter" />
  <table>
    <tr><td><dx:ASPxLabel ID="m_lblRadio" runat="server" Text="Radios:" /></td><td><cv:CheckComboBox ID="m_radioListBox" runat="server" /></td></tr>
    <tr><td><dx:ASPxLabel ID="m_lblSpeed" runat="server" Text="Idle speed:" /></td><td><dx:ASPxSpinEdit ID="m_seSpin" runat="server" Text="0" /></td></tr>
  </table>
  <dx:ASPxButton ID="m_btnReport" runat="server" Text="Report" UseSubmitBehavior="false" OnClientClick="showReport(); return false;" />
</form>
<script>
  function val(id) { var e = document.getElementById(id); return e.type == 'checkbox' ? e.checked : encodeURIComponent(e.value); }
  function showReport() { window.open('DeviceIdleTimeDetailResult.aspx?' + getDateParams() + '&radio=' + CheckComboBox_GetSelectedIds(window['m_radioListBox_treeList']) + '&idleSpeed=' + val('m_seSpin')); }
</script>
</body>
</html>
