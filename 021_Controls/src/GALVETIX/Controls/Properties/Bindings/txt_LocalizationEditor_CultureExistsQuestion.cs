/*
 * Markup extension binding its target to the localized string stored under
 * "txt_LocalizationEditor_CultureExistsQuestion" in Resources.Instance, via ResourceKey.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_CultureExistsQuestion : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_CultureExistsQuestion()
        {
            ResourceKey = "txt_LocalizationEditor_CultureExistsQuestion";
        }
    }
}
