/*
 * Markup extension binding its target to the "txt_NoNotifications" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_NoNotifications : ResourcesBindingExtension
    {
        public txt_NoNotifications()
        {
            ResourceKey = "txt_NoNotifications";
        }
    }
}
