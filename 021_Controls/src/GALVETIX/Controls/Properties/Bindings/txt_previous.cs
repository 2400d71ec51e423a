/*
 * Markup extension binding its target to the "txt_previous" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_previous : ResourcesBindingExtension
    {
        public txt_previous()
        {
            ResourceKey = "txt_previous";
        }
    }
}
