/*
 * Markup extension binding its target to the "txtCP_ColorPicker" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtCP_ColorPicker : ResourcesBindingExtension
    {
        public txtCP_ColorPicker()
        {
            ResourceKey = "txtCP_ColorPicker";
        }
    }
}
