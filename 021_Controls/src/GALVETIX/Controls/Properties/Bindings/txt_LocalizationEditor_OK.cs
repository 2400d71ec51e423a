/*
 * Markup extension binding its target to the "txt_LocalizationEditor_OK" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_OK : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_OK()
        {
            ResourceKey = "txt_LocalizationEditor_OK";
        }
    }
}
