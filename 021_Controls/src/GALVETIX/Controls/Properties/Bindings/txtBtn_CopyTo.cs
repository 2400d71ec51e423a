/*
 * Markup extension binding its target to the "txtBtn_CopyTo" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtBtn_CopyTo : ResourcesBindingExtension
    {
        public txtBtn_CopyTo()
        {
            ResourceKey = "txtBtn_CopyTo";
        }
    }
}
