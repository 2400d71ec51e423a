/*
 * Markup extension binding its target to the "txtMaximize" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtMaximize : ResourcesBindingExtension
    {
        public txtMaximize()
        {
            ResourceKey = "txtMaximize";
        }
    }
}
