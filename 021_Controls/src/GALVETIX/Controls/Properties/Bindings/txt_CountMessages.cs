/*
 * Markup extension binding its target to the "txt_CountMessages" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_CountMessages : ResourcesBindingExtension
    {
        public txt_CountMessages()
        {
            ResourceKey = "txt_CountMessages";
        }
    }
}
