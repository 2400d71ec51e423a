/*
 * Markup extension binding its target to the "txtAbout_KnowledgeBase" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtAbout_KnowledgeBase : ResourcesBindingExtension
    {
        public txtAbout_KnowledgeBase()
        {
            ResourceKey = "txtAbout_KnowledgeBase";
        }
    }
}
