<%@ Page Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Reports.GPSByFilter.GPSByFilter1" %>
<%@ Register TagPrefix="cv" TagName="ReportParams" Src="~/Reports/ReportParams.ascx" %>
<%@ Register TagPrefix="cv" TagName="CheckComboBox" Src="~/Controls/CheckComboBox.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Location for period</title></head>
<body>
<form id="form1" runat="server">
  <cv:ReportParams ID="m_paramsGpsByFilter" runat="server" />
  <dx:ASPxLabel ID="m_lblFilter" runat="server" Text="Filter" />
  <table>
    <tr><td><dx:ASPxLabel ID="m_lblRadio" runat="server" Text="Radios:" /></td><td><cv:CheckComboBox ID="m_radioListBox" runat="server" /></td></tr>
    <tr><td><dx:ASPxLabel ID="m_lblRadio0" runat="server" Text="Min. interval:" /></td><td><dx:ASPxSpinEdit ID="m_spinMinInterval" runat="server" Text="0" /> <dx:ASPxComboBox ID="m_cbUnit" runat="server"><Items><dx:ListEditItem Text="seconds" Value="1" /><dx:ListEditItem Text="minutes" Value="60" /><dx:ListEditItem Text="hours" Value="3600" /></Items></dx:ASPxComboBox></td></tr>
    <tr><td></td><td><dx:ASPxCheckBox ID="m_chkShowStreetNames" runat="server" Text="Show street names" /></td></tr>
  </table>
  <dx:ASPxButton ID="m_btnReport" runat="server" Text="Report" UseSubmitBehavior="false" OnClientClick="showReport(); return false;" />
</form>
<script>
  function val(id) { var e = document.getElementById(id); return e.type == 'checkbox' ? e.checked : encodeURIComponent(e.value); }
  function showReport() { window.open('GPSByFilterResult.aspx?' + getDateParams() + '&radio=' + CheckComboBox_GetSelectedIds(window['m_radioListBox_treeList']) + '&minInterval=' + val('m_spinMinInterval') + '&unit=' + val('m_cbUnit') + '&showStreetNames=' + val('m_chkShowStreetNames')); }
</script>
</body>
</html>
