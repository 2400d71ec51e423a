using System;
using System.Collections.Generic;

namespace GALVETIX.Common
{
	/// <summary>
	/// Resource dictionary paths for the composite console views, all from the CompositeConsole
	/// assembly.
	/// </summary>
	public class CompositeConsoleStyles
	{
		/// <summary>
		/// Covers tab containers, desktop panel, widget selector, properties panel, toolbar, slide
		/// menu, widget windows and the main window; a new list is built on each read.
		/// </summary>
		public static IEnumerable<String> Enterprise => new List<string>
		{
			//Оформление контейнера виджетов вкладки
			"/GALVETIX.CompositeConsole;component/Styles/TabWidgetContainer.xaml",

			//Оформление панели рабочего стола
			"/GALVETIX.CompositeConsole;component/Styles/MainDesktopPanel.xaml",

			//Оформление окна выбора типа виджета
			"/GALVETIX.CompositeConsole;component/Styles/WidgetsSelectorView.xaml",

			//Оформление панели детального просмотра
			"/GALVETIX.CompositeConsole;component/Styles/PropertiesDisplayView.xaml",

			//Оформление панели кнопок
			"/GALVETIX.CompositeConsole;component/Styles/CanvasToolBarView.xaml",

			//Оформление выдвигающейся панели
			"/GALVETIX.CompositeConsole;component/Styles/SlideMenuPanelView.xaml",

			//Оформление окон виджетов
			"/GALVETIX.CompositeConsole;component/Styles/ExtendedWidgetWindowView.xaml",

			//Оформление окна приложения
			"/GALVETIX.CompositeConsole;component/Styles/MainCustomWindow.xaml"
		};
	}
}
