using System.Collections.Generic;
using System.Windows.Forms;

namespace BelneLin.Properties
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Only direct children are checked; UserControls nested inside panels or other containers
        /// are not returned.
        /// </summary>
        public static IEnumerable<Control> AllUserControls(this Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is UserControl)
                {
                    yield return child;
                }
            }
        }
    }
}
