<%@ Page Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Reports.GPSRegions.GPSRegionsExport" %>
<%@ Register TagPrefix="cv" TagName="ReportParams" Src="~/Reports/ReportParams.ascx" %>
<%@ Register TagPrefix="cv" TagName="CheckComboBox" Src="~/Controls/CheckComboBox.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Staying in a region (export)</title></head>
<body>
<form id="form1" runat="server">
  <cv:ReportParams ID="m_paramsGpsRegions" runat="server" />
  <dx:ASPxLabel ID="m_lblFilter" runat="server" Text="Filter" />
  <table>
    <tr><td><dx:ASPxLabel ID="m_lblRadio" runat="server" Text="Radios:" /></td><td><cv:CheckComboBox ID="m_radioListBox" runat="server" /></td></tr>
    <tr><td><dx:ASPxLabel ID="m_lblRegions" runat="server" Text="Region:" /></td><td><dx:ASPxComboBox ID="m_cbRegions" runat="server" OnLoad="m_cbRegions_Load" /></td></tr>
    <tr><td><dx:ASPxLabel ID="m_lblMinStopTime" runat="server" Text="Min. time:" /></td><td><dx:ASPxSpinEdit ID="m_spinMinInterval" runat="server" Text="0" /> <dx:ASPxComboBox ID="m_cbUnit" runat="server"><Items><dx:ListEditItem Text="seconds" Value="1" /><dx:ListEditItem Text="minutes" Value="60" /><dx:ListEditItem Text="hours" Value="3600" /></Items></dx:ASPxComboBox></td></tr>
  </table>
  <dx:ASPxButton ID="m_btnReport" runat="server" Text="Report" UseSubmitBehavior="false" OnClientClick="showReport(); return false;" />
</form>
<script>
  function val(id) { var e = document.getElementById(id); return e.type == 'checkbox' ? e.checked : encodeURIComponent(e.value); }
  function showReport() { window.open('GPSRegionExportResult.aspx?' + getDateParams() + '&radio=' + CheckComboBox_GetSelectedIds(window['m_radioListBox_treeList']) + '&region=' + val('m_cbRegions') + '&minTime=' + val('m_spinMinInterval') * val('m_cbUnit')); }
</script>
</body>
</html>
