/*
 * Markup extension binding its target to the "txtNotificationType_Alarm" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtNotificationType_Alarm : ResourcesBindingExtension
    {
        public txtNotificationType_Alarm()
        {
            ResourceKey = "txtNotificationType_Alarm";
        }
    }
}
