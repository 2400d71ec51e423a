/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_SourceCultureFile" in Resources.Instance, via ResourceKey.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_SourceCultureFile : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_SourceCultureFile()
        {
            ResourceKey = "txt_LocalizationEditor_SourceCultureFile";
        }
    }
}
