/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_CreateTargetCulture" in Resources.Instance, via ResourceKey.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_CreateTargetCulture : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_CreateTargetCulture()
        {
            ResourceKey = "txt_LocalizationEditor_CreateTargetCulture";
        }
    }
}
