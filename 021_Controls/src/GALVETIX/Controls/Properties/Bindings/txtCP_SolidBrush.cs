/*
 * Markup extension binding its target to the "txtCP_SolidBrush" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtCP_SolidBrush : ResourcesBindingExtension
    {
        public txtCP_SolidBrush()
        {
            ResourceKey = "txtCP_SolidBrush";
        }
    }
}
