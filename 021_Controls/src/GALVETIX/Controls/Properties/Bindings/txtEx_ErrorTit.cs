/*
 * Markup extension binding its target to the "txtEx_ErrorTit" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtEx_ErrorTit : ResourcesBindingExtension
    {
        public txtEx_ErrorTit()
        {
            ResourceKey = "txtEx_ErrorTit";
        }
    }
}
