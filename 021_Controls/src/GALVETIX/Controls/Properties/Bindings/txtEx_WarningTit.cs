/*
 * Markup extension binding its target to the "txtEx_WarningTit" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtEx_WarningTit : ResourcesBindingExtension
    {
        public txtEx_WarningTit()
        {
            ResourceKey = "txtEx_WarningTit";
        }
    }
}
