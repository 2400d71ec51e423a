/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_AddImportPath" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_AddImportPath : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_AddImportPath()
        {
            ResourceKey = "txt_LocalizationEditor_AddImportPath";
        }
    }
}
