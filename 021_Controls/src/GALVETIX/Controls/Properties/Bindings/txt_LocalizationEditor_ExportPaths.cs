/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_ExportPaths" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_ExportPaths : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_ExportPaths()
        {
            ResourceKey = "txt_LocalizationEditor_ExportPaths";
        }
    }
}
