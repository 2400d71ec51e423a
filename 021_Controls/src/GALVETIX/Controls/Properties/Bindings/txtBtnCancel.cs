/*
 * Markup extension binding its target to the "txtBtnCancel" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtBtnCancel : ResourcesBindingExtension
    {
        public txtBtnCancel()
        {
            ResourceKey = "txtBtnCancel";
        }
    }
}
