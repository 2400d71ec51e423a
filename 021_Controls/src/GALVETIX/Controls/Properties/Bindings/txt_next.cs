/*
 * Markup extension binding its target to the "txt_next" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_next : ResourcesBindingExtension
    {
        public txt_next()
        {
            ResourceKey = "txt_next";
        }
    }
}
