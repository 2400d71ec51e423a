/*
 * Markup extension binding its target to the "txt_Paste" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Paste : ResourcesBindingExtension
    {
        public txt_Paste()
        {
            ResourceKey = "txt_Paste";
        }
    }
}
