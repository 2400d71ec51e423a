/*
 * Markup extension binding its target to the localized "txt_LocalizationEditor_Save" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_LocalizationEditor_Save : ResourcesBindingExtension
    {
        public txt_LocalizationEditor_Save()
        {
            ResourceKey = "txt_LocalizationEditor_Save";
        }
    }
}
