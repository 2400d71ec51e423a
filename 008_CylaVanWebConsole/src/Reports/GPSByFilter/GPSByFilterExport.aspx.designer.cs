namespace CylaVan.WebConsole.Reports.GPSByFilter
{
    public partial class GPSByFilterExport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::CylaVan.WebConsole.Reports.BaseReportParams m_paramsGpsByFilter;

        protected global::DevExpress.Web.ASPxLabel m_lblFilter;

        protected global::DevExpress.Web.ASPxLabel m_lblRadio;

        protected global::CylaVan.WebConsole.Controls.CheckComboBox m_radioListBox;

        protected global::DevExpress.Web.ASPxLabel m_lblRadio0;

        protected global::DevExpress.Web.ASPxSpinEdit m_spinMinInterval;

        protected global::DevExpress.Web.ASPxComboBox m_cbUnit;

        protected global::DevExpress.Web.ASPxCheckBox m_chkShowStreetNames;

        protected global::DevExpress.Web.ASPxButton m_btnReport;
    }
}
