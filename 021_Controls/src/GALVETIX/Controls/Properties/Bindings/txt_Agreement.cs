/*
 * Markup extension binding its target to the "txt_Agreement" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Agreement : ResourcesBindingExtension
    {
        public txt_Agreement()
        {
            ResourceKey = "txt_Agreement";
        }
    }
}
