/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_SourceText" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_SourceText : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_SourceText()
        {
            ResourceKey = "txt_LocalizationEditor_SourceText";
        }
    }
}
