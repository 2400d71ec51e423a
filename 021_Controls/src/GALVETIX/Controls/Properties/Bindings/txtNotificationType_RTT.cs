/*
 * Markup extension binding its target to the "txtNotificationType_RTT" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtNotificationType_RTT : ResourcesBindingExtension
    {
        public txtNotificationType_RTT()
        {
            ResourceKey = "txtNotificationType_RTT";
        }
    }
}
