/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_RemoveImportPath" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_RemoveImportPath : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_RemoveImportPath()
        {
            ResourceKey = "txt_LocalizationEditor_RemoveImportPath";
        }
    }
}
