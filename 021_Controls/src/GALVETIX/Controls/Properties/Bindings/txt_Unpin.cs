/*
 * Markup extension binding its target to the "txt_Unpin" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Unpin : ResourcesBindingExtension
    {
        public txt_Unpin()
        {
            ResourceKey = "txt_Unpin";
        }
    }
}
