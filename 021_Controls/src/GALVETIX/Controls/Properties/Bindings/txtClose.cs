/*
 * Markup extension binding its target to the "txtClose" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtClose : ResourcesBindingExtension
    {
        public txtClose()
        {
            ResourceKey = "txtClose";
        }
    }
}
