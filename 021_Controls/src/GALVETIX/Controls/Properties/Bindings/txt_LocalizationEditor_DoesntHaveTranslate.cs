/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_DoesntHaveTranslate" in Resources.Instance, via ResourceKey.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_DoesntHaveTranslate : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_DoesntHaveTranslate()
        {
            ResourceKey = "txt_LocalizationEditor_DoesntHaveTranslate";
        }
    }
}
