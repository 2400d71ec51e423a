/*
 * Markup extension binding its target to the "txt_TT_Calendar" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_TT_Calendar : ResourcesBindingExtension
    {
        public txt_TT_Calendar()
        {
            ResourceKey = "txt_TT_Calendar";
        }
    }
}
