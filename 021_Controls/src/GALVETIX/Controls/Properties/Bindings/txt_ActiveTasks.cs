/*
 * Markup extension binding its target to the "txt_ActiveTasks" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_ActiveTasks : ResourcesBindingExtension
    {
        public txt_ActiveTasks()
        {
            ResourceKey = "txt_ActiveTasks";
        }
    }
}
