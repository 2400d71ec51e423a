/*
 * Markup extension binding its target to the "txt_SearchWatermark" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_SearchWatermark : ResourcesBindingExtension
    {
        public txt_SearchWatermark()
        {
            ResourceKey = "txt_SearchWatermark";
        }
    }
}
