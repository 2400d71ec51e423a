/*
 * Markup extension binding its target to the "txtTasks_CompletedTasks" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtTasks_CompletedTasks : ResourcesBindingExtension
    {
        public txtTasks_CompletedTasks()
        {
            ResourceKey = "txtTasks_CompletedTasks";
        }
    }
}
