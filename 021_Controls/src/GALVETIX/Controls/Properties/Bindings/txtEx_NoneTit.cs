/*
 * Markup extension binding its target to the "txtEx_NoneTit" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtEx_NoneTit : ResourcesBindingExtension
    {
        public txtEx_NoneTit()
        {
            ResourceKey = "txtEx_NoneTit";
        }
    }
}
