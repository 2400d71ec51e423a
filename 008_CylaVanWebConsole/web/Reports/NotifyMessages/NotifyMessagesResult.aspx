<%@ Page Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Reports.NotifyMessages.NotifyMessagesResult" %>
<%@ Register TagPrefix="cv" TagName="ReportResult" Src="~/Reports/ReportResult.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Messages for period</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="m_ScriptManager" runat="server" />
  <%-- the report result control registers the page's first, automatic postback --%>
  <cv:ReportResult ID="m_template" runat="server" Visible="false" />
  <dx:ASPxButton ID="m_btnExportPDF" runat="server" Text="Export to PDF" Visible="false" OnClick="m_btnExportPDF_Click" />
  <dx:ASPxCallback ID="m_callbackAudio" runat="server" ClientInstanceName="callbackAudio" OnCallback="m_callbackAudio_Callback" />
  <asp:UpdateProgress ID="updateProgress" runat="server" AssociatedUpdatePanelID="m_updatePanel"><ProgressTemplate>The report is being prepared...</ProgressTemplate></asp:UpdateProgress>
  <asp:UpdatePanel ID="m_updatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
    <dx:ASPxGridView ID="m_grid" runat="server" Visible="false" OnHtmlDataCellPrepared="m_grid_HtmlDataCellPrepared" OnHtmlRowPrepared="m_grid_HtmlRowPrepared" OnUnload="m_grid_Unload">
      <Columns>
        <dx:GridViewDataColumn FieldName="protocol" Caption=" "><DataItemTemplate><dx:ASPxImage ID="colImg" runat="server" /></DataItemTemplate></dx:GridViewDataColumn>
        <dx:GridViewDataColumn FieldName="date" Caption="Date" />
        <dx:GridViewDataColumn FieldName="sender_contact" Caption="From" />
        <dx:GridViewDataColumn FieldName="recipient_contact" Caption="To" />
        <dx:GridViewDataColumn FieldName="text" Caption="Text" />
        <dx:GridViewDataColumn FieldName="audio_record_id" Caption="Record"><DataItemTemplate><dx:ASPxImage ID="audioDwld" runat="server" ImageUrl="~/images/call.png" onclick="callbackAudio.PerformCallback(this.alt)" /></DataItemTemplate></dx:GridViewDataColumn>
        <dx:GridViewDataColumn FieldName="comment" Caption="Comment" />
      </Columns>
    </dx:ASPxGridView>
  </ContentTemplate></asp:UpdatePanel>
  <dx:ASPxGridViewExporter ID="m_exporter" runat="server" GridViewID="m_grid" />
</form>
</body>
</html>
