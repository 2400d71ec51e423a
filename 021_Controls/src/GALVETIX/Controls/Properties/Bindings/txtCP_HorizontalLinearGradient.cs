/*
 * Markup extension binding its target to the localized "txtCP_HorizontalLinearGradient" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtCP_HorizontalLinearGradient : ResourcesBindingExtension
    {
        public txtCP_HorizontalLinearGradient()
        {
            ResourceKey = "txtCP_HorizontalLinearGradient";
        }
    }
}
