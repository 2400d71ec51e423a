/*
 * Markup extension binding its target to the "txtCP_RadialGradient" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtCP_RadialGradient : ResourcesBindingExtension
    {
        public txtCP_RadialGradient()
        {
            ResourceKey = "txtCP_RadialGradient";
        }
    }
}
