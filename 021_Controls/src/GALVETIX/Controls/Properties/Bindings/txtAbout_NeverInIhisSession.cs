/*
 * Markup extension binding its target to the localized "txtAbout_NeverInIhisSession" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtAbout_NeverInIhisSession : ResourcesBindingExtension
    {
        public txtAbout_NeverInIhisSession()
        {
            ResourceKey = "txtAbout_NeverInIhisSession";
        }
    }
}
