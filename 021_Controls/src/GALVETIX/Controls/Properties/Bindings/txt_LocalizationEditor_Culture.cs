/*
 * Markup extension binding its target to the localized "txt_LocalizationEditor_Culture" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_Culture : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_Culture()
        {
            ResourceKey = "txt_LocalizationEditor_Culture";
        }
    }
}
