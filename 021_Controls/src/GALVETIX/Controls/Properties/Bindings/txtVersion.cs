/*
 * Markup extension binding its target to the "txtVersion" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtVersion : ResourcesBindingExtension
    {
        public txtVersion()
        {
            ResourceKey = "txtVersion";
        }
    }
}
