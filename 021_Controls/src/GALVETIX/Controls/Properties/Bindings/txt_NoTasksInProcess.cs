/*
 * Markup extension binding its target to the "txt_NoTasksInProcess" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_NoTasksInProcess : ResourcesBindingExtension
    {
        public txt_NoTasksInProcess()
        {
            ResourceKey = "txt_NoTasksInProcess";
        }
    }
}
