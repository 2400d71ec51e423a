/*
 * Supplies a fixed, ordered list of relative XAML paths, split between style dictionaries under
 * Resources/Style and control views under Controls. The list comes from an iterator, so nothing
 * runs until a caller enumerates it, and each enumeration starts again from the first path.
 * Callers get the paths in exactly the written order, so moving a line changes where that file
 * falls in the sequence.
 */
using System.Collections.Generic;
using GALVETIX.Common.WPF.Framework.UiResourceLoader;

namespace GALVETIX.Controls
{
    /// <summary>
    /// The class holds no fields, so every call to Enumerate yields the same sequence and any
    /// instance behaves like any other.
    /// </summary>
    public class UiResources : IUiResources, IDxResources
    {
        /// <summary>
        /// Each MoveNext runs only up to the next yield, so a caller that stops early never sees
        /// the later paths. Nothing here checks that a path exists, so a misspelled entry surfaces
        /// only when something consumes the sequence and tries to use it.
        /// </summary>
        public IEnumerable<string> Enumerate()
        {
            // Paths use forward slashes, no leading slash and the .xaml extension. New entries
            // should follow the same form to match the rest.
            yield return "Resources/Style/Icons.xaml";
            yield return "Resources/Style/InstanceColorScheme.xaml";
            yield return "Controls/SplashScreen/SplashScreenControlView.xaml";
            yield return "Resources/Style/Custom/AboutWindow.xaml";
            yield return "Resources/Style/Custom/LicenseControlStyle.xaml";
            yield return "Resources/Style/Custom/ContactsControlStyle.xaml";
            yield return "Resources/Style/Custom/Button3D.xaml";
            yield return "Resources/Style/Windows/TextBlock.xaml";
            yield return "Resources/Style/Windows/TextBox.xaml";
            yield return "Resources/Style/Windows/CheckBox.xaml";
            yield return "Resources/Style/Windows/PasswordBox.xaml";
            yield return "Resources/Style/Windows/Button.xaml";
            yield return "Resources/Style/Windows/Expander.xaml";
            yield return "Resources/Style/Windows/ToggleButton.xaml";
            yield return "Resources/Style/Windows/ScrollViewer.xaml";
            yield return "Resources/Style/Windows/ComboBox.xaml";
            yield return "Resources/Style/Windows/TabControl.xaml";
            yield return "Resources/Style/Windows/ToolBar.xaml";
            yield return "Resources/Style/Windows/Slider.xaml";
            yield return "Resources/Style/Windows/ToolTip.xaml";
            yield return "Resources/Style/Windows/ContextMenu.xaml";
            yield return "Resources/Style/Windows/RadioButton.xaml";
            // These seven pull-out ScrollViewer files come as one block, after the plain
            // ScrollViewer.xaml entry listed above.
            yield return "Resources/Style/Windows/ScrollViewer/ScrollViewerPullOutTemplate.xaml";
            yield return "Resources/Style/Windows/ScrollViewer/ScrollBarButtonPullOut.xaml";
            yield return "Resources/Style/Windows/ScrollViewer/RepeatButtonTransparentPullOutStyle.xaml";
            yield return "Resources/Style/Windows/ScrollViewer/ScrollBarThumbPullOutHorizontalStyle.xaml";
            yield return "Resources/Style/Windows/ScrollViewer/ScrollBarThumbPullOutVerticalStyle.xaml";
            yield return "Resources/Style/Windows/ScrollViewer/ScrollBarPullOutStyle.xaml";
            yield return "Resources/Style/Windows/ScrollViewer/ScrollViewerPullOutStyle.xaml";
            yield return "Resources/Style/Custom/EnhancedTextBox.xaml";
            yield return "Resources/Style/Custom/SlidePaneControlEnterpriseStyle.xaml";
            yield return "Resources/Style/Custom/MessageBoxWinView.xaml";
            yield return "Resources/Style/Custom/MultipleMessageBoxWinView.xaml";
            yield return "Resources/Style/Custom/FileSelector.xaml";
            yield return "Resources/Style/Custom/TimeLineSlider.xaml";
            yield return "Resources/Style/Custom/ProgressCircle.xaml";
            yield return "Resources/Style/Custom/DateTimePicker.xaml";
            yield return "Resources/Style/Custom/TransitioningContentControl.xaml";
            yield return "Resources/Style/Custom/ClockControl.xaml";
            yield return "Resources/Style/Custom/TreeList.xaml";
            yield return "Resources/Style/Custom/FilterTextBox.xaml";
            yield return "Resources/Style/Custom/FilterComboBoxView.xaml";
            yield return "Resources/Style/Custom/TreeListFilterComboBoxView.xaml";
            // The four ColorPicker files are consecutive, with ColorPicker.xaml after
            // ColorCanvas.xaml and ColorSlider.xaml and before ThumbPart.xaml.
            yield return "Resources/Style/Custom/ColorPicker/ColorCanvas.xaml";
            yield return "Resources/Style/Custom/ColorPicker/ColorSlider.xaml";
            yield return "Resources/Style/Custom/ColorPicker/ColorPicker.xaml";
            yield return "Resources/Style/Custom/ColorPicker/ThumbPart.xaml";
            yield return "Resources/Style/Custom/CustomWindow.xaml";
            yield return "Resources/Style/Custom/ExtendedCustomWindow.xaml";
            // From here the list alternates between the Controls and Resources/Style roots. The
            // folder is part of each string, so a file moved to another folder needs its entry
            // changed here too.
            yield return "Controls/ToolTipProvider/PopupContentControlView.xaml";
            yield return "Resources/Style/AdditionalStyles.xaml";
            yield return "Resources/Style/Custom/LocalizationEditor/CreateCulture.xaml";
            yield return "Resources/Style/Custom/LocalizationEditor/LocalizationEditor.xaml";
            yield return "Controls/Bubbles/BubblesControlView.xaml";
            yield return "Controls/ClientTasks/ClientTasksControlView.xaml";
            yield return "Controls/ClientTasks/FinishedClientTasksControlView.xaml";
            yield return "Controls/Notifications/NotificationButtonView.xaml";
            yield return "Controls/Notifications/NotificationsControlView.xaml";
            yield return "Controls/Notifications/NotificationView.xaml";
            yield return "Controls/TimePickerControl/TimePickerControlView.xaml";
            yield return "Resources/Style/Custom/AdornedMenuControlStyle.xaml";
            yield return "Resources/Style/Custom/Separator.xaml";
            yield return "Resources/Style/Custom/TipBorderDataTemplate.xaml";
            // This is the last path yielded; the iterator ends after it, so anything appended
            // below comes after every path above.
            yield return "Resources/Style/Custom/FlyoutControl.xaml";
        }
    }
}
