using System;
using System.Collections.Generic;

namespace GALVETIX.Common
{
	/// <summary>
	/// Resource dictionary paths for application-specific controls, split by edition.
	/// </summary>
	public class ApplicationSpecificStyles
	{
		/// <summary>
		/// Where a control has a Default and an Enterprise path, the Default one comes first, so if
		/// merged in list order the Enterprise keys override the Default ones. Keep each pair in
		/// this order when adding controls.
		/// </summary>
		public static IEnumerable<String> Enterprise => new List<string>
		{
			//Стили используемые в редакторе конфигураций
			//TextBox
			"/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/EnhancedTextBox.xaml",
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/EnhancedTextBox.xaml",

			//Стиль выдвигающейся панели
			"/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/SlidePaneControlEnterpriseStyle.xaml",
			//Стиль панели dockPane
			"/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/DockPaneControlStyle.xaml",
			//Окна сообщений об ошибках при преобразовании
			//Default
			"/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/MessageBoxWinView.xaml",
			//Для Windows
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/MultipleMessageBoxWinView.xaml",
			//Стиль для FileSelectorView
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/FileSelector.xaml",
			//Стиль для WatermarkTextBox
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/WatermarkTextBox.xaml",
			//Стиль для ProgressCircle
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/ProgressCircle.xaml",
			//Стиль для DateTimePicker
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/DateTimePicker.xaml",
			//Стиль для CustomWindow
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/CustomWindow.xaml",
			//Стиль для ClockControl
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/ClockControl.xaml",
			//Специфичные стили
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TreeList.xaml",
			"/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/FilterTextBox.xaml",
			//Стиль для CheckBox с дополнительным текстом
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/DropDownCheckBox.xaml",
			//Стиль для FilterComboBoxView
			"/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/FilterComboBoxView.xaml",
			"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/FilterComboBoxView.xaml"
		};

		/// <summary>
		/// List for the Watch edition; it holds only the split button style and is kept apart from
		/// the Enterprise list.
		/// </summary>
		public static IEnumerable<String> Watch => new List<string>
		{
			//Стили кнопки с выпадающим меню
			"/GALVETIX.Controls;component/Resources/Watch/Styles/SplitButton.xaml"
		};
	}
}
