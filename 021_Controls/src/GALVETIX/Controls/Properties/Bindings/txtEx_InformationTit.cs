/*
 * Markup extension binding its target to the "txtEx_InformationTit" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtEx_InformationTit : ResourcesBindingExtension
    {
        public txtEx_InformationTit()
        {
            ResourceKey = "txtEx_InformationTit";
        }
    }
}
