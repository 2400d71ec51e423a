/*
 * Markup extension binding its target to the "txtOne_RecordsCount" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtOne_RecordsCount : ResourcesBindingExtension
    {
        public txtOne_RecordsCount()
        {
            ResourceKey = "txtOne_RecordsCount";
        }
    }
}
