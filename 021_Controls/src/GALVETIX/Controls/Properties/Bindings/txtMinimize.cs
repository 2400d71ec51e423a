/*
 * Markup extension binding its target to the "txtMinimize" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtMinimize : ResourcesBindingExtension
    {
        public txtMinimize()
        {
            ResourceKey = "txtMinimize";
        }
    }
}
