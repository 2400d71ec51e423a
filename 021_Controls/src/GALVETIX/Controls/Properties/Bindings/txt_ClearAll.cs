/*
 * Markup extension binding its target to the "txt_ClearAll" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_ClearAll : ResourcesBindingExtension
    {
        public txt_ClearAll()
        {
            ResourceKey = "txt_ClearAll";
        }
    }
}
