/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_FormatsNotEquals" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_FormatsNotEquals : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_FormatsNotEquals()
        {
            ResourceKey = "txt_LocalizationEditor_FormatsNotEquals";
        }
    }
}
