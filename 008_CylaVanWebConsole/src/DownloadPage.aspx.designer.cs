namespace CylaVan.WebConsole
{
    public partial class DownloadPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
