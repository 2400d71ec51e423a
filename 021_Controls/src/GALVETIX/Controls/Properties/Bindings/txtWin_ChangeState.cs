/*
 * Markup extension binding its target to the "txtWin_ChangeState" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtWin_ChangeState : ResourcesBindingExtension
    {
        public txtWin_ChangeState()
        {
            ResourceKey = "txtWin_ChangeState";
        }
    }
}
