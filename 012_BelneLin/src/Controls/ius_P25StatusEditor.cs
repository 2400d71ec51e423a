using System.ComponentModel;
using System.Drawing.Design;

namespace BelneLin.Controls
{
    /// <summary>
    /// Property grid editor of a P25 status value: the value is typed in the grid's text box.
    /// </summary>
    public class ius_P25StatusEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }
    }
}
