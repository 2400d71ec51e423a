/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_TargetCultureFile" in Resources.Instance, via ResourceKey.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_TargetCultureFile : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_TargetCultureFile()
        {
            ResourceKey = "txt_LocalizationEditor_TargetCultureFile";
        }
    }
}
