<%@ Control Language="C#" AutoEventWireup="true" Inherits="CylaVan.WebConsole.Reports.BaseReportResultControl" %>
<dx:ReportToolbar ID="m_reportToolbar" runat="server" ReportViewerID="m_reportViewer" Visible="false" />
<dx:ReportViewer ID="m_reportViewer" runat="server" OnUnload="m_reportViewer_Unload" />
