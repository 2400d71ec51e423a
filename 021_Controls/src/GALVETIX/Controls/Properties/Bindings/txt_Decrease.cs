/*
 * Markup extension binding its target to the "txt_Decrease" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Decrease : ResourcesBindingExtension
    {
        public txt_Decrease()
        {
            ResourceKey = "txt_Decrease";
        }
    }
}
