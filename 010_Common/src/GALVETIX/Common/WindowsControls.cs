/*
 * Lists relative pack URIs of XAML resource dictionaries that restyle standard WPF controls
 * (buttons, expanders, scroll viewers) for the Enterprise look.
 */
using System;
using System.Collections.Generic;

namespace GALVETIX.Common
{
	public class WindowsControls
	{
		/// <summary>
		/// The getter builds a new list on every read, so changing one returned list does not
		/// affect later reads.
		/// </summary>
		public static IEnumerable<String> Enterprise => new List<string>
		{
			//Оформление кнопок WPF
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/Button.xaml",

			//Оформление кнопок WPF (дополнительное)
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/AdditionalButtonStyles.xaml",

			//Оформление Expander
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/Expander.xaml",

			//ScrollBar
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ScrollViewer.xaml"
		};
	}
}
