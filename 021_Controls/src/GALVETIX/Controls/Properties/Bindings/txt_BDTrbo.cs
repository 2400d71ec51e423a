/*
 * Markup extension binding its target to the "txt_BDTrbo" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_BDTrbo : ResourcesBindingExtension
    {
        public txt_BDTrbo()
        {
            ResourceKey = "txt_BDTrbo";
        }
    }
}
