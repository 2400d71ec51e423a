using System.Collections.Generic;
using System.Windows.Forms;

namespace CylaVan.Objects.Properties
{	
	public static class ControlExtensions
	{
		/// <summary>
		/// Only direct children are checked; user controls nested inside panels or other containers
		/// are not returned.
		/// </summary>
		public static IEnumerable<Control> AllUserControls(this Control control)
		{
			foreach (Control item in control.Controls)
			{
				if (item is UserControl)
				{
					yield return item;
				}
			}
		}
	}
}
