/*
 * Markup extension binding its target to the localized "txtCP_VerticalLinearGradient" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtCP_VerticalLinearGradient : ResourcesBindingExtension
    {
        public txtCP_VerticalLinearGradient()
        {
            ResourceKey = "txtCP_VerticalLinearGradient";
        }
    }
}
