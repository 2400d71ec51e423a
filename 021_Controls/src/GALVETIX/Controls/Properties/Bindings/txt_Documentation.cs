/*
 * Markup extension binding its target to the "txt_Documentation" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Documentation : ResourcesBindingExtension
    {
        public txt_Documentation()
        {
            ResourceKey = "txt_Documentation";
        }
    }
}
