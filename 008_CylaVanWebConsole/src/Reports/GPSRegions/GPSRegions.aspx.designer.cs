namespace CylaVan.WebConsole.Reports.GPSRegions
{
    public partial class GPSRegions
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::CylaVan.WebConsole.Reports.BaseReportParams m_paramsGpsRegions;

        protected global::DevExpress.Web.ASPxLabel m_lblFilter;

        protected global::DevExpress.Web.ASPxLabel m_lblRadio;

        protected global::CylaVan.WebConsole.Controls.CheckComboBox m_radioListBox;

        protected global::DevExpress.Web.ASPxLabel m_lblRegions;

        protected global::DevExpress.Web.ASPxComboBox m_cbRegions;

        protected global::DevExpress.Web.ASPxLabel m_lblMinStopTime;

        protected global::DevExpress.Web.ASPxSpinEdit m_spinMinInterval;

        protected global::DevExpress.Web.ASPxComboBox m_cbUnit;

        protected global::DevExpress.Web.ASPxButton m_btnReport;
    }
}
