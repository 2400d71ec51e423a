/*
 * Markup extension binding its target to the "txt_QuickSupporttool" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_QuickSupporttool : ResourcesBindingExtension
    {
        public txt_QuickSupporttool()
        {
            ResourceKey = "txt_QuickSupporttool";
        }
    }
}
