/*
 * Markup extension binding its target to the localized "txt_LocalizationEditor_Close" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_Close : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_Close()
        {
            ResourceKey = "txt_LocalizationEditor_Close";
        }
    }
}
