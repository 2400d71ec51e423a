/*
 * Markup extension binding its target to the "txtBtn_Yes" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtBtn_Yes : ResourcesBindingExtension
    {
        public txtBtn_Yes()
        {
            ResourceKey = "txtBtn_Yes";
        }
    }
}
