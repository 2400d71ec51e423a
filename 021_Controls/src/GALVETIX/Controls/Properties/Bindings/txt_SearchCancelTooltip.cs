/*
 * Markup extension binding its target to the "txt_SearchCancelTooltip" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_SearchCancelTooltip : ResourcesBindingExtension
    {
        public txt_SearchCancelTooltip()
        {
            ResourceKey = "txt_SearchCancelTooltip";
        }
    }
}
