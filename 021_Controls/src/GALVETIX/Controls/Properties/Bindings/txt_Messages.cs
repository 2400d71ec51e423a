/*
 * Markup extension binding its target to the "txt_Messages" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Messages : ResourcesBindingExtension
    {
        public txt_Messages()
        {
            ResourceKey = "txt_Messages";
        }
    }
}
