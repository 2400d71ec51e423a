/*
 * Markup extension binding its target to the "txtBtn_No" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtBtn_No : ResourcesBindingExtension
    {
        public txtBtn_No()
        {
            ResourceKey = "txtBtn_No";
        }
    }
}
