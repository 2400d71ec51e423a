/*
 * Markup extension binding its target to the localized "txtNotificationType_Warning" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtNotificationType_Warning : ResourcesBindingExtension
    {
        public txtNotificationType_Warning()
        {
            ResourceKey = "txtNotificationType_Warning";
        }
    }
}
