/*
 * Markup extension binding its target to the "txtVR_TT_Reload" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtVR_TT_Reload : ResourcesBindingExtension
    {
        public txtVR_TT_Reload()
        {
            ResourceKey = "txtVR_TT_Reload";
        }
    }
}
