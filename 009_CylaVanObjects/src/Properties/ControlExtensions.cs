using System.Collections.Generic;
using System.Windows.Forms;

namespace CylaVan.Objects.Properties
{	
	public static class ControlExtensions
	{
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
