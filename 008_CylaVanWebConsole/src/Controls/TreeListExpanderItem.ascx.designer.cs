namespace CylaVan.WebConsole.Controls
{
    public partial class TreeListExpanderItem
    {
        protected global::System.Web.UI.HtmlControls.HtmlTable treeListRoot;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell m_chkTd;

        protected ImageCheckBox m_chkVisible;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl m_iconImg;

        protected global::DevExpress.Web.ASPxLabel m_lblName;

        protected global::System.Web.UI.WebControls.HiddenField hdn;

        protected global::System.Web.UI.HtmlControls.HtmlTable m_btnTable;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl m_lastGpsImg;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow treeListEx;

        protected global::DevExpress.Web.ASPxLabel m_lblSpeed;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl m_lastGpsImg2;

        protected global::DevExpress.Web.ASPxLabel m_lblGPSAgo;
    }
}
