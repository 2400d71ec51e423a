/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_CreateCultureTitle" in Resources.Instance, via ResourceKey.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_CreateCultureTitle : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_CreateCultureTitle()
        {
            ResourceKey = "txt_LocalizationEditor_CreateCultureTitle";
        }
    }
}
