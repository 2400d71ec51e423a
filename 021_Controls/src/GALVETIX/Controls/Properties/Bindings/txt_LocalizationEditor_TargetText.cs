/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_TargetText" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_TargetText : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_TargetText()
        {
            ResourceKey = "txt_LocalizationEditor_TargetText";
        }
    }
}
