/*
 * Markup extension binding its target to the "txt_License" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_License : ResourcesBindingExtension
    {
        public txt_License()
        {
            ResourceKey = "txt_License";
        }
    }
}
