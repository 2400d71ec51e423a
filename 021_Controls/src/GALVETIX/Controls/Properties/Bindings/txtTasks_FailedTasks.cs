/*
 * Markup extension binding its target to the "txtTasks_FailedTasks" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtTasks_FailedTasks : ResourcesBindingExtension
    {
        public txtTasks_FailedTasks()
        {
            ResourceKey = "txtTasks_FailedTasks";
        }
    }
}
