/*
 * Markup extension binding its target to the "txtEx_QuestionTit" entry of Resources.Instance.
 */
namespace GALVETIX.Controls.Properties.Bindings
{

    public class txtEx_QuestionTit : ResourcesBindingExtension
    {
        public txtEx_QuestionTit()
        {
            ResourceKey = "txtEx_QuestionTit";
        }
    }
}
