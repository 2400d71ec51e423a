/*
 * Markup extension binding its target to the "txtFilter" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtFilter : ResourcesBindingExtension
    {
        public txtFilter()
        {
            ResourceKey = "txtFilter";
        }
    }
}
