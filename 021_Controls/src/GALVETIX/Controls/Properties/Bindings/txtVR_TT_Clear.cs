/*
 * Markup extension binding its target to the "txtVR_TT_Clear" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtVR_TT_Clear : ResourcesBindingExtension
    {
        public txtVR_TT_Clear()
        {
            ResourceKey = "txtVR_TT_Clear";
        }
    }
}
