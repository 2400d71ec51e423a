/*
 * Markup extension binding its target to the localized "txtAbout_ServiceLevelAgreement" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtAbout_ServiceLevelAgreement : ResourcesBindingExtension
    {
        public txtAbout_ServiceLevelAgreement()
        {
            ResourceKey = "txtAbout_ServiceLevelAgreement";
        }
    }
}
