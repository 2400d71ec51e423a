/*
 * Markup extension binding its target to the "txt_Tasks" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txt_Tasks : ResourcesBindingExtension
    {
        public txt_Tasks()
        {
            ResourceKey = "txt_Tasks";
        }
    }
}
