/*
 * Markup extension binding its target to the "txtVR_Recording" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtVR_Recording : ResourcesBindingExtension
    {
        public txtVR_Recording()
        {
            ResourceKey = "txtVR_Recording";
        }
    }
}
