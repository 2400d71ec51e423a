/*
 * Markup extension binding its target to the "txtBtn_SaveLogs" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtBtn_SaveLogs : ResourcesBindingExtension
    {
        public txtBtn_SaveLogs()
        {
            ResourceKey = "txtBtn_SaveLogs";
        }
    }
}
