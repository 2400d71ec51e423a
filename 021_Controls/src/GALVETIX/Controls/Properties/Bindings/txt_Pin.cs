/*
 * Markup extension binding its target to the "txt_Pin" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Pin : ResourcesBindingExtension
    {
        public txt_Pin()
        {
            ResourceKey = "txt_Pin";
        }
    }
}
