/*
 * Markup extension binding its target to the "txtCP_ImageBrush" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtCP_ImageBrush : ResourcesBindingExtension
    {
        public txtCP_ImageBrush()
        {
            ResourceKey = "txtCP_ImageBrush";
        }
    }
}
