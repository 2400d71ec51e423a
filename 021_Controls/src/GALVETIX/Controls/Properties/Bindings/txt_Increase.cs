/*
 * Markup extension binding its target to the "txt_Increase" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Increase : ResourcesBindingExtension
    {
        public txt_Increase()
        {
            ResourceKey = "txt_Increase";
        }
    }
}
