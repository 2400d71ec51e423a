namespace CylaVan.WebConsole
{
    public partial class GetGpsData
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
