namespace CylaVan.WebConsole.Reports.GPSTraceDetail
{
    public partial class GPSTraceDetailResult
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager m_ScriptManager;

        protected global::System.Web.UI.UpdatePanel m_updatePanel;

        protected global::CylaVan.WebConsole.Reports.BaseReportResultControl m_template;

        protected global::System.Web.UI.UpdateProgress updateProgress;
    }
}
