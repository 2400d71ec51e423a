/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_ExportCulture" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_ExportCulture : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_ExportCulture()
        {
            ResourceKey = "txt_LocalizationEditor_ExportCulture";
        }
    }
}
