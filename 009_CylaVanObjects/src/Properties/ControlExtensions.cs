using System.Collections.Generic;
using System.Windows.Forms;

namespace CylaVan.Objects.Properties
{	
	public static class ControlExtensions
	{
		/// <summary>
		/// Controls at any depth, also those inside panels and other containers; the controls inside a
		/// UserControl are left to that UserControl.
		/// </summary>
		public static IEnumerable<Control> AllControls(this Control control)
		{
			foreach (Control c in control.Controls)
			{
				yield return c;
				if (!(c is UserControl))
				{
					foreach (Control nested in c.AllControls())
					{
						yield return nested;
					}
				}
			}
		}

		/// <summary>
		/// User controls at any depth are returned, also those nested inside panels, other containers
		/// or other user controls.
		/// </summary>
		public static IEnumerable<Control> AllUserControls(this Control control)
		{
			foreach (Control item in control.Controls)
			{
				if (item is UserControl)
				{
					yield return item;
				}
				foreach (Control nested in item.AllUserControls())
				{
					yield return nested;
				}
			}
		}
	}
}
