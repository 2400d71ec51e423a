/*
 * Markup extension binding its target to the "txt_Cut" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Cut : ResourcesBindingExtension
    {
        public txt_Cut()
        {
            ResourceKey = "txt_Cut";
        }
    }
}
