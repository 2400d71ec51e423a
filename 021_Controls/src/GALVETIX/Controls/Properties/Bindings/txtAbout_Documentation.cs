/*
 * Markup extension binding its target to the "txtAbout_Documentation" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtAbout_Documentation : ResourcesBindingExtension
    {
        public txtAbout_Documentation()
        {
            ResourceKey = "txtAbout_Documentation";
        }
    }
}
