/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_CultureSaved" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_CultureSaved : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_CultureSaved()
        {
            ResourceKey = "txt_LocalizationEditor_CultureSaved";
        }
    }
}
