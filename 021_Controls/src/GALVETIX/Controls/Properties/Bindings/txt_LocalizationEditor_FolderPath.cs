/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_FolderPath" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_FolderPath : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_FolderPath()
        {
            ResourceKey = "txt_LocalizationEditor_FolderPath";
        }
    }
}
