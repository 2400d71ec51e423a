/*
 * Markup extension binding its target to the "txt_LastSaved" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LastSaved : ResourcesBindingExtension
    {
        public txt_LastSaved()
        {
            ResourceKey = "txt_LastSaved";
        }
    }
}
