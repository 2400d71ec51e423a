/*
 * Markup extension binding its target to the localized string stored under the long
 * "txt_LocalizationEditor_Warning_BaseCultureOfTheTargetCultureDoesntEqualSourceCulture" key, read
 * from Resources.Instance through ResourceKey.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_Warning_BaseCultureOfTheTargetCultureDoesntEqualSourceCulture : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_Warning_BaseCultureOfTheTargetCultureDoesntEqualSourceCulture()
        {
            ResourceKey = "txt_LocalizationEditor_Warning_BaseCultureOfTheTargetCultureDoesntEqualSourceCulture";
        }
    }
}
