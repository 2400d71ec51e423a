/*
 * Markup extension binding its target to the "txtAbout_LastSaved" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtAbout_LastSaved : ResourcesBindingExtension
    {
        public txtAbout_LastSaved()
        {
            ResourceKey = "txtAbout_LastSaved";
        }
    }
}
