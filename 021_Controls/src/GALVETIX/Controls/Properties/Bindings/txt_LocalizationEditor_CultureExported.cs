/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_CultureExported" in Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_CultureExported : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_CultureExported()
        {
            ResourceKey = "txt_LocalizationEditor_CultureExported";
        }
    }
}
