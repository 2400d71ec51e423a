/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_ResultFilePath" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_ResultFilePath : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_ResultFilePath()
        {
            ResourceKey = "txt_LocalizationEditor_ResultFilePath";
        }
    }
}
