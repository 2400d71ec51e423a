using System;
using System.Collections.Generic;

namespace GALVETIX.Common
{
	/// <summary>
	/// Resource dictionary paths for widget framework views: about window, error view, rotation
	/// adorner, modal windows.
	/// </summary>
	public class BaseWidgetStyles
	{
		/// <summary>
		/// A new list is built on every read; entries are pack paths into two assemblies.
		/// </summary>
		public static IEnumerable<String> Enterprise => new List<string>
		{
			//Оформление окна о программе
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/AboutWindow.xaml",

			//Оформление жесткой ошибки
			"/GALVETIX.AppFramework;component/UICore/HeirBaseClasses/ErrorStyleView.xaml",

			//Оснастка трансформации
			"/GALVETIX.AppFramework;component/Themes/RotationWidgetEditorAdorner.xaml",

			//Стиль окон модальных
			"/GALVETIX.AppFramework;component/Themes/WidgetWindowStyle.xaml",

			//Оформление неизвестного виджета
			"/GALVETIX.AppFramework;component/UICore/HeirBaseClasses/UnknownWidgetView.xaml"
		};
	}
}
