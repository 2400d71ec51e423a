/*
 * Markup extension binding its target to the "txtAbout_QuickSupportTool" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtAbout_QuickSupportTool : ResourcesBindingExtension
    {
        public txtAbout_QuickSupportTool()
        {
            ResourceKey = "txtAbout_QuickSupportTool";
        }
    }
}
