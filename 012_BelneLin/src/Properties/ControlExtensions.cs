using System.Collections.Generic;
using System.Windows.Forms;

namespace BelneLin.Properties
{
    public static class ControlExtensions
    {
        /// <summary>
        /// UserControls at any depth are returned, also those nested inside panels, other containers
        /// or other UserControls.
        /// </summary>
        public static IEnumerable<Control> AllUserControls(this Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is UserControl)
                {
                    yield return child;
                }
                foreach (Control nested in child.AllUserControls())
                {
                    yield return nested;
                }
            }
        }
    }
}
