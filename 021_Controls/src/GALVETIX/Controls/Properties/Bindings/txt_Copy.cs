/*
 * Markup extension binding its target to the "txt_Copy" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Copy : ResourcesBindingExtension
    {
        public txt_Copy()
        {
            ResourceKey = "txt_Copy";
        }
    }
}
