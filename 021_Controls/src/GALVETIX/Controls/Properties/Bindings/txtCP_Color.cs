/*
 * Markup extension binding its target to the "txtCP_Color" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtCP_Color : ResourcesBindingExtension
    {
        public txtCP_Color()
        {
            ResourceKey = "txtCP_Color";
        }
    }
}
