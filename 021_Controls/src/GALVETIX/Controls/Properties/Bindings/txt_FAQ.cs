/*
 * Markup extension binding its target to the "txt_FAQ" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_FAQ : ResourcesBindingExtension
    {
        public txt_FAQ()
        {
            ResourceKey = "txt_FAQ";
        }
    }
}
