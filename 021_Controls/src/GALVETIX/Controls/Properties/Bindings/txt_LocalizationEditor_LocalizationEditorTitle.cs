/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_LocalizationEditorTitle" in Resources.Instance, via ResourceKey.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_LocalizationEditorTitle : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_LocalizationEditorTitle()
        {
            ResourceKey = "txt_LocalizationEditor_LocalizationEditorTitle";
        }
    }
}
