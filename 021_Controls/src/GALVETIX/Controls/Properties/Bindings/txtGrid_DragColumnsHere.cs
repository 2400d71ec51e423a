/*
 * Markup extension binding its target to the "txtGrid_DragColumnsHere" entry of
 * Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtGrid_DragColumnsHere : ResourcesBindingExtension
    {
        public txtGrid_DragColumnsHere()
        {
            ResourceKey = "txtGrid_DragColumnsHere";
        }
    }
}
