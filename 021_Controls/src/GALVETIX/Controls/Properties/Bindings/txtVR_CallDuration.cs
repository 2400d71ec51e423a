/*
 * Markup extension binding its target to the "txtVR_CallDuration" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtVR_CallDuration : ResourcesBindingExtension
    {
        public txtVR_CallDuration()
        {
            ResourceKey = "txtVR_CallDuration";
        }
    }
}
