/*
 * Markup extension binding its target to the "txtRestoreDown" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtRestoreDown : ResourcesBindingExtension
    {
        public txtRestoreDown()
        {
            ResourceKey = "txtRestoreDown";
        }
    }
}
