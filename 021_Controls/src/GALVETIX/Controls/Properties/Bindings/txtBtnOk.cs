/*
 * Markup extension binding its target to the "txtBtnOk" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtBtnOk : ResourcesBindingExtension
    {
        public txtBtnOk()
        {
            ResourceKey = "txtBtnOk";
        }
    }
}
