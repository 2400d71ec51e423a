using System;
using System.Collections.Generic;

namespace GALVETIX.Common
{
	/// <summary>
	/// Resource dictionary paths for the icon set and colour scheme.
	/// </summary>
	public class IconsAndColorScheme
	{
		/// <summary>
		/// Each read returns a new two-entry list: icons first, then colour scheme.
		/// </summary>
		public static IEnumerable<String> Enterprise => new List<string>
		{
			// Подключение словаря графических ресурсов
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Icons.xaml",

			// Подключение словаря со стилями используемыми в проекте
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/ColorScheme.xaml"
		};
	}
}
