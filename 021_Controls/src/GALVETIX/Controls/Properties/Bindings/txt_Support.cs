/*
 * Markup extension binding its target to the "txt_Support" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Support : ResourcesBindingExtension
    {
        public txt_Support()
        {
            ResourceKey = "txt_Support";
        }
    }
}
