<%@ Page Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Reports.GPSRegions.GPSRegionResult" %>
<%@ Register TagPrefix="cv" TagName="ReportResult" Src="~/Reports/ReportResult.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Staying in a region</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="m_ScriptManager" runat="server" />
  <asp:UpdateProgress ID="updateProgress" runat="server" AssociatedUpdatePanelID="m_updatePanel"><ProgressTemplate>The report is being prepared...</ProgressTemplate></asp:UpdateProgress>
  <asp:UpdatePanel ID="m_updatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
    <cv:ReportResult ID="m_template" runat="server" />
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
