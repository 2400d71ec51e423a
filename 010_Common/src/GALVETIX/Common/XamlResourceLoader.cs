/*
 * Collects ordered lists of XAML resource dictionary paths and copies the keyed resources in those
 * files into a ResourceDictionary that the caller supplies. The static constructor first registers
 * the SelectedTheme dependency property and then creates the shared Instance, whose field
 * initializers build the path lists. A caller passes one of those lists, or any other sequence of
 * paths, to LoadResource, which hands each path in turn to ApplyKeysToDictionary. That method
 * loads the file and the dictionaries it directly merges, breadth first, and adds only keys the
 * target does not yet hold. Across a whole run, the first definition of a key is the one kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GALVETIX.Common
{
    /// <summary>
    /// Initial type of loaded resources
    /// </summary>
    public enum ThemeType
    {
        /// <summary>
        /// Enterprise theme
        /// </summary>
        Default
    }

    /// <summary>
    /// Load XAML resource in the code-behind file
    /// </summary>
    public class XamlResourceLoader : FrameworkElement
    {
        // Using a DependencyProperty as the backing store for SelectedTheme.  This enables animation, styling, binding, etc...
        public static DependencyProperty SelectedThemeProperty;

        /// <summary>
        /// Instance extension
        /// </summary>
        public static XamlResourceLoader Instance { get; private set; }

        /// <summary>
        /// Static contructor
        /// </summary>
        static XamlResourceLoader()
        {
            // Registration has to come before the Instance creation below. The instance
            // constructor writes SelectedTheme through SetValue on this field, and while the field
            // is still null that call would throw. The metadata default is ThemeType.Default, the
            // only member of the enum, so GetValue returns that value on an instance that never
            // had it set.
            XamlResourceLoader.SelectedThemeProperty = DependencyProperty.Register("SelectedTheme", typeof(ThemeType), typeof(XamlResourceLoader),
                new PropertyMetadata(ThemeType.Default));
            // A static constructor runs at most once per type, before the first use of a static
            // member or the first instance. This block therefore sets the shared Instance once,
            // and its private setter keeps other classes from replacing it. The public constructor
            // still lets other code create further instances, each with its own copies of the
            // lists.
            if (Instance == null)
            {
                // Creating the instance runs every list field initializer, so all six path lists,
                // including the concatenated CompositeConsoleThemeFiles, are built during type
                // initialization. Because the class derives from FrameworkElement, the instance
                // belongs to the dispatcher of whichever thread first touches the type. If an
                // initializer throws, type initialization fails and later uses of the type throw
                // TypeInitializationException.
                Instance = new XamlResourceLoader();
            }
        }

        /// <summary>
        /// Flattens the five sequences passed to Concat into one list, keeping their argument order
        /// and the order within each. When this list is loaded, files from the first sequence get
        /// their keys into the target before files from later sequences. As a field initializer it
        /// runs once per instance, before the constructor body, and the result is a separate List,
        /// so later changes to the source sequences do not show up here. Duplicates across the
        /// sources are kept. Loading the same path twice only parses it again, because its keys are
        /// then already present.
        /// </summary>
        public List<string> CompositeConsoleThemeFiles = Concat(
                IconsAndColorScheme.Enterprise,
                BaseWidgetStyles.Enterprise,
                WindowsControls.Enterprise,
                ApplicationSpecificStyles.Enterprise,
                CompositeConsoleStyles.Enterprise);

        /// <summary>
        /// Paths use the relative pack URI form /AssemblyName;component/path, which WPF resolves to
        /// a XAML file compiled as a resource into the named assembly. That assembly has to be
        /// loadable when the list is applied. Order matters: LoadResource applies files front to
        /// back and ApplyKeysToDictionary never overwrites a key, so when two files define the same
        /// key the earlier file wins. For example, a default Button.xaml comes before an enterprise
        /// Button.xaml, so any key both define keeps the default file's value.
        /// </summary>
        public List<string> EnterpriseThemeFiles = new List<string>
        {            
            //Attention! Do not replace this style by the default nswpf and ns wf.controls styles!
            @"/GALVETIX.Common.WPF;component/Controls/SpinEdit/IntegerUpDownDefaultStyle.xaml",

            //Telerik
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TelerikDataGrid/Telerik.Windows.Controls.Data.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TelerikDataGrid/Telerik.Windows.Controls.DataVisualization.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TelerikDataGrid/Telerik.Windows.Controls.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TelerikDataGrid/Telerik.Windows.Controls.Input.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TelerikDataGrid/Telerik.Windows.Documents.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TelerikDataGrid/Telerik.Windows.Controls.Navigation.xaml",

            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/CommonConverters.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Icons.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/ColorScheme.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/AboutWindow.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/LicenseControlStyle.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ContactsControlStyle.xaml",
            "/GALVETIX.AppFramework;component/UICore/HeirBaseClasses/ErrorStyleView.xaml",
            "/GALVETIX.AppFramework;component/Themes/RotationWidgetEditorAdorner.xaml",
            "/GALVETIX.AppFramework;component/Themes/WidgetWindowStyle.xaml",
            "/GALVETIX.AppFramework;component/Themes/WidgetCanvasContainerStyle.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ColorScheme.xaml",

            //Window controls
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/TextBlock.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ContextMenu.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/TextBox.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/CheckBox.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/PasswordBox.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/Button.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/Button.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/Expander.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/Expander.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ToggleButton.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ToggleButton.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ComboBox.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/TabControl.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/TabControl.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ScrollViewer.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ScrollViewer.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ToolBar.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ToolBar.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/GridSplitter.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/Slider.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ToolTip.xaml",

            //Custom controls
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/EnhancedTextBox.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/EnhancedTextBox.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/SlidePaneControlEnterpriseStyle.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/DockPaneControlStyle.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/MessageBoxWinView.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/MultipleMessageBoxWinView.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/FileSelector.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TimeLineSlider.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/WatermarkTextBox.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/ProgressCircle.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/DateTimePicker.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ClockControl.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TreeList.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/FilterTextBox.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/DropDownCheckBox.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/FilterComboBoxView.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/FilterComboBoxView.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/ConditionalComboBox.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Common/Controls/CustomControlsStyles.xaml",

            //Common
            @"/CylaVan.WidgetFactory;component/UI/Common/Helpers/CommonConverters.xaml",

            //Notifications
            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/NotificationsResources.xaml",

            "/GALVETIX.Controls;component/CustomControls/Bubbles/BubblesControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/ClientTasks/ClientTasksControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/ClientTasks/FinishedClientTasksControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/Notifications/NotificationButtonView.xaml",
            "/GALVETIX.Controls;component/CustomControls/Notifications/NotificationsControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/Notifications/NotificationView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/OneNotificationButtonsView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/DeviceNotificationView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/RttNotificationView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/RttNotificationBubbleView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/PttNotificationView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/RedirectControlView.xaml",

            //Enterprise styles
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/AdditionalStyles.xaml",

            //RTT Notification Card View
            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/RttCardGridStyle.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/UiDeviceRttCardView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/RttCardTemplateSelector.xaml",

            @"/CylaVan.WidgetFactory;component/Common/Utils/Notifications/PopupCard/NotificationPopupCardControlView.xaml",

            //ColorPicker
            @"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/ColorPicker/ColorPicker.xaml",
            @"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/ColorPicker/ThumbPart.xaml",

            //GridView
            @"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TelerikDataGrid/Telerik.Windows.Controls.GridView.xaml",

            //External
            @"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/LocalizationEditor/CreateCulture.xaml",
            @"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/LocalizationEditor/LocalizationEditor.xaml",

            //General settings
            @"/GALVETIX.CompositeConsole;component/Styles/TabWidgetContainer.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/MainDesktopPanel.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/WidgetsSelectorView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/PropertiesDisplayView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/CanvasToolBarView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/SlideMenuPanelView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/ExtendedWidgetWindowView.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TransitioningContentControl.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/CustomWindow.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/MainCustomWindow.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ValidationStyle.xaml",
            @"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/ExtendedCustomWindow.xaml",

            //Connections
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Connection/ConnectionWindowView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Connection/LogonPrametersControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Connection/LogonUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Connection/UpgradeVersionUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Connection/ConnectionUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Connection/AddEditServerInfoUIView.xaml",

            //VoiceRecordsExport dialogs
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/ExportImportCsv/ImportEditElementUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/ExportImportCsv/ImportErrorsListUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/ExportImportCsv/ImportPLCConflictElementUIView.xaml",

            //Common Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/OptionsControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/CombineOptionsUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/CombineTagsUIView.xaml",          
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/GeneralOptions/GeneralOptionsUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/GeneralOptions/HardwareDevicesOptionsUIView.xaml",

            //Radios Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Radios/RadiosOptionsUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Radios/AddEditRadio_WinUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Radios/AddRadiosRange_WinUIView.xaml",
            
            //Groups Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Groups/GroupsOptionsUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Groups/AddEditGroup_WinUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Groups/AddGroupsRange_WinUIView.xaml",
            
            //CustomVoiceBoxes Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/CustomVoiceBoxes/CustomVoiceBoxesUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/CustomVoiceBoxes/AddEditCustomVoiceBoxWinUIView.xaml",

            //Telemetry Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telemetry/TagsOptionsUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telemetry/AllTagsOptionsUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telemetry/PLCOptionsUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telemetry/CustomTagsOptionsUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telemetry/AddEditTag_WinUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telemetry/AddTagsRange_WinUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telemetry/AddEditCustomTag_WinUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telemetry/TagThresholdsGridView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telemetry/AddEditPLC_WinUIView.xaml",
            
            //ExternalPttDevices Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/ExternalPttDevices/PttDevicesUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/ExternalPttDevices/AddPTTHardwareDeviceView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/ExternalPttDevices/AddEditIndicatorUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/ExternalPttDevices/AddEditExternalPttButtonWinUIView.xaml",

            //CrossMute Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/CrossMute/CrossMuteUIView.xaml",

            //AudioSettings Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/AudioSettings/AudioSettingsUIView.xaml",
           @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/AudioSettings/AddEditAudioSettingWinUIView.xaml",

            //RequestToTalk Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/RequestToTalk/RequestToTalkOptionsUIView.xaml",

            //Telephony Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telephony/PhoneLinesUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Telephony/AddEditPhoneLineUIView.xaml",

            //QuickCommands Options
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/QuickCommands/Frontend/Frontend.xaml",
            
            //Other Dialogs
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/OtherDialogs/ExecAlarmDialogUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/OtherDialogs/ExecAlarmSimpleDialogUIView.xaml",

            //IpCameras
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/IpCameras/IpCamerasOptionsUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/IpCameras/AddEditIpCamera_WinUIView.xaml",

            //Maps
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Maps/MapOptionsUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Options/Maps/AddEditMapOptions_WinUIView.xaml",

            //ToolTips
            @"/CylaVan.WidgetFactory;component/Common/Utils/ToolTipProvider/UiDeviceToolTipView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/ToolTipProvider/UiBeaconToolTipView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/ToolTipProvider/MapObjectPolygonToolTipView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/ToolTipProvider/GpsInfoUiToolTipView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/ToolTipProvider/MapObjectsContainerToolTipView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/ToolTipProvider/DefaultToolTipView.xaml",
            @"/CylaVan.WidgetFactory;component/Common/Utils/ToolTipProvider/ToolTipTemplateSelector.xaml",

            //VoiceDispatch
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Controls/LineInfoView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Controls/PhoneNumberControlView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Controls/DirectChannelsSelectorView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Controls/RedirectCall_WinUIView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Controls/PhoneBook_WinView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/CrossPatching/CrossPatchDroppingPanelView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Common/Controls/ServerReferenceWidgetContainerView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/VoicePanels/PrivateBoxWrapPanelView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/VoicePanels/TelephonyWrapPanelView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/VoicePanels/VoiceDispatchWrapPanelView.xaml",

            ////VoiceRecords
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceRecording/VoiceRecTGridWidgetView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceRecording/VoiceRecInfoWidgetView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceRecording/VoiceRecFilterWidgetView.xaml",

            //Telemetry
            @"/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/PropertiesTemplates.xaml",

            ////PTT
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/PttButtonView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/SelectPTT/PTTButtonWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Wave/WaveControlView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/CustomizableButtonView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/CallBoxesView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/VoiceDispatchBoxView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/ActiveCallsWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Zenitel/ZenitelVoiceBoxView.xaml",

            //VoiceAnnouncements
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Announcement/AnnouncementPlayButtonView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Announcement/AnnouncementBoxesView.xaml",

            //Telephony
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Telephony/ActionButtonWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Telephony/DialPanelWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Telephony/PhoneContactCellView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Telephony/PhoneContactWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Telephony/PageSwitcherControlView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/VoiceDispatch/Telephony/PhoneBookWidgetView.xaml",

            //QuickCommands
            "/CylaVan.WidgetFactory;component/UI/Widgets/Common/QuickCommand/QuickCommandsPanelWidgetTemplate.xaml",

            //Panels
            "/CylaVan.WidgetFactory;component/UI/Widgets/Panels/WidgetWrapPanelStyle.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Panels/WidgetCanvasPanelStyle.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Panels/WidgetDockPanelStyle.xaml",

            //AdminRightsControl
            @"/CylaVan.WidgetFactory;component/UI/Common/Controls/WF_HostControlView.xaml",            
            "/CylaVan.WidgetFactory;component/UI/Common/Controls/AboutControlStyle.xaml",
            "/CylaVan.WidgetFactory;component/UI/Common/Controls/AdminRightsControlStyle.xaml",
            "/CylaVan.WidgetFactory;component/UI/Common/Controls/ResetGpsTriggerControlView.xaml",

            //Filters
            "/CylaVan.WidgetFactory;component/UI/Common/Controls/FilterControlView.xaml",            

            //Map            
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/MapWidget/MapWidgetView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/MapWidget/BulkDownloaderControlUiView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/IndoorLayers/AddEditIndoorLayerContainerView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/IndoorLayers/IndoorImageWidgetView.xaml", 
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/IndoorLayers/IndoorWidgetContainerStyle.xaml",           
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/Bookmarks/MapBookmarkControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/PropertiesControls/MapObjectPropertiesControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/PropertiesControls/BeaconPropertiesControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/PropertiesControls/DevicePropertiesControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/MapPaths/MapPathsControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/MapPaths/MapPathsPlaylistControlView.xaml",            
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/PropertiesControls/CoordinatesControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/PropertiesControls/CoordinatesModelControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/MapSearching/AddressSearchControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/MapSearching/FindDeviceControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/CustomObjects/AddCustomObjControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/GpsMonitoring/CustomObjects/DeleteCustomObjControlView.xaml",

            //Unified Tree
            "/CylaVan.WidgetFactory;component/UI/Widgets/UnifiedTree/Controls/CommandSettingsControlView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/UnifiedTree/Controls/TreeCommandsControlView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/UnifiedTree/UnifiedXTreeWidgetView.xaml",

            //Text messages
            "/CylaVan.WidgetFactory;component/UI/Widgets/TextMessages/TextMessagesWidgetUi.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/TextMessages/Controls/OpenedChatStyle.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/TextMessages/Controls/ChatListStyle.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/TextMessages/Controls/PreviewAttachedFilesStyle.xaml",

            //XTree
            "/GALVETIX.Tree.WPF;component/XTreeControlStyle.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/UnifiedTree/XTree/UnifiedXTreeView.xaml",

            //Widgets
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/Controls/ScadaQueryComboBoxView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/Controls/ThresholdImageGridView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/AlarmBoolCommandWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/BoolCommandWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/ToggleBoolCommandWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/ToggleWTextBoolCommandWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/DoorWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/FrontDoorWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/LightWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/RadialGaugeWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/SemaphoreBoolWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/LampBoolWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/SliderCommandWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/TextValueWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/TextWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/ThermometerWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/WallWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/WindowWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Primitives/Resources/ImageWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Complex/NeonCWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Complex/MultipleSetWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Telemetry/ScadaWidgets/Complex/NeonC2WidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Common/Controls/WorkspaceContainerStyle.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/RecentActivity/RecentActivityGridWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/IpCameras/CameraWidgetView.xaml",            
            "/CylaVan.WidgetFactory;component/UI/Widgets/Common/NotificationWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Common/ClockWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Common/BarcodeRadioAllocation/BarcodeScannerWidgetView.xaml",
            "/CylaVan.WidgetFactory;component/UI/Widgets/Common/PDFViewerWidgetView.xaml",
            "/GALVETIX.AppFramework;component/UICore/HeirBaseClasses/UnknownWidgetView.xaml"
         };

        /// <summary>
        /// A smaller set made of base styles and the default CompositeConsoleControls dictionaries,
        /// with none of the enterprise window-control or custom-control styles that
        /// EnterpriseThemeFiles carries. Nothing in this class picks this list; a caller has to
        /// pass it to LoadResource. Its front-to-back order then decides which file keeps a shared
        /// key, as for every other list.
        /// </summary>
        public List<string> TestThemeFiles = new List<string>
        {
            //Base styles
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Icons.xaml",
            "/GALVETIX.AppFramework;component/UICore/HeirBaseClasses/ErrorStyleView.xaml",
            "/GALVETIX.AppFramework;component/Themes/RotationWidgetEditorAdorner.xaml",
            "/GALVETIX.AppFramework;component/Themes/WidgetWindowStyle.xaml",
            "/GALVETIX.AppFramework;component/Themes/WidgetCanvasContainerStyle.xaml",


            //Common controls
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/CommonConverters.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ColorScheme.xaml",

            //Window controls
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/Button.xaml",            
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/Expander.xaml",            
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ToggleButton.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ScrollViewer.xaml",            
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ToolBar.xaml",
                      
            //Custom controls
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/EnhancedTextBox.xaml",            
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/SlidePaneControlEnterpriseStyle.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/DockPaneControlStyle.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/MessageBoxWinView.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ClockControl.xaml",          
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/FilterTextBox.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/FilterComboBoxView.xaml",
            
            //Notifications
            "/GALVETIX.Controls;component/CustomControls/Bubbles/BubblesControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/ClientTasks/ClientTasksControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/ClientTasks/FinishedClientTasksControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/Notifications/NotificationButtonView.xaml",
            "/GALVETIX.Controls;component/CustomControls/Notifications/NotificationsControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/Notifications/NotificationView.xaml",

            //General settings controls
            @"/GALVETIX.CompositeConsole;component/Styles/TabWidgetContainer.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/MainDesktopPanel.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/WidgetsSelectorView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/PropertiesDisplayView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/CanvasToolBarView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/SlideMenuPanelView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/ExtendedWidgetWindowView.xaml",            
            @"/GALVETIX.CompositeConsole;component/Styles/MainCustomWindow.xaml",            
            @"/GALVETIX.AppFramework;component/UICore/HeirBaseClasses/UnknownWidgetView.xaml"
        };

        /// <summary>
        /// Mixes enterprise base and window-control styles with a few connection dialogs and the
        /// voice-recording views. It holds only one default CompositeConsoleControls file
        /// (ClockControl). As a result, the enterprise Button, Expander, ToggleButton and similar
        /// files are applied without a default file of the same name claiming their keys first,
        /// unlike in EnterpriseThemeFiles.
        /// </summary>
        public List<string> VoiceRecorderThemeFiles = new List<string>
        {
             //Base styles
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Icons.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/ColorScheme.xaml",

            //Window controls
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/TextBlock.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/TextBox.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/CheckBox.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/PasswordBox.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/Button.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/Expander.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ToggleButton.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ComboBox.xaml",            
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ScrollViewer.xaml",           
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/ToolBar.xaml",           
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/GridSplitter.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Windows/Slider.xaml",
            //Custom controls
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/WatermarkTextBox.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/ProgressCircle.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/DateTimePicker.xaml",            
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/CustomWindow.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ClockControl.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/FileSelector.xaml",           
            @"/GALVETIX.CompositeConsole;component/Styles/TabWidgetContainer.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/MainDesktopPanel.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Connection/LogonPrametersControlView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Dialogs/Connection/ConnectionUIView.xaml",
            
            //Infragistics
            @"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/Infragistics/XamDataGrid.xaml",

            //External
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/LocalizationEditor/LocalizationEditor.xaml",
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/LocalizationEditor/CreateCulture.xaml",
            //GridView
            @"/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Custom/TelerikDataGrid/Telerik.Windows.Controls.GridView.xaml",

            ////VoiceRecords
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceRecording/VoiceRecTGridWidgetView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceRecording/VoiceRecInfoWidgetView.xaml",
            @"/CylaVan.WidgetFactory;component/UI/Widgets/VoiceRecording/VoiceRecFilterWidgetView.xaml"
        };

        /// <summary>
        /// Its paths sit directly under component/Enterprise/Style rather than under the
        /// Resources/One folder that the other lists use. Its CustomWindow file comes from the
        /// default CompositeConsoleControls folder instead of the enterprise Custom folder. The
        /// comma after the last entry is allowed in a C# collection initializer and adds no
        /// element.
        /// </summary>
        public List<string> EnterprisePlayerThemeFiles = new List<string>
        {
            "/GALVETIX.Controls;component/Enterprise/Style/Icons.xaml",
            "/GALVETIX.Controls;component/Enterprise/Style/ColorScheme.xaml",

            //Window controls
            "/GALVETIX.Controls;component/Enterprise/Style/Windows/TextBlock.xaml",
            "/GALVETIX.Controls;component/Enterprise/Style/Windows/TextBox.xaml",
            "/GALVETIX.Controls;component/Enterprise/Style/Windows/CheckBox.xaml",
            "/GALVETIX.Controls;component/Enterprise/Style/Windows/PasswordBox.xaml",
            "/GALVETIX.Controls;component/Enterprise/Style/Windows/Button.xaml",
            "/GALVETIX.Controls;component/Enterprise/Style/Windows/ToggleButton.xaml",
            "/GALVETIX.Controls;component/Enterprise/Style/Windows/ComboBox.xaml",

            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/CustomWindow.xaml",
        };


        /// <summary>
        /// Follows the layout of TestThemeFiles but takes its ScrollViewer style from a different
        /// assembly. It leaves out WidgetCanvasContainerStyle, MainDesktopPanel, SlideMenuPanelView
        /// and MainCustomWindow. Like every list here it is a public mutable field, so callers can
        /// add, remove or reorder entries on Instance before loading. The resulting order then
        /// decides which file keeps a shared key.
        /// </summary>
        public List<string> WhiteThemeFiles = new List<string>
        {
            //Base styles
            "/GALVETIX.Controls;component/Resources/One/Enterprise/Style/Icons.xaml",
            "/GALVETIX.AppFramework;component/UICore/HeirBaseClasses/ErrorStyleView.xaml",
            "/GALVETIX.AppFramework;component/Themes/RotationWidgetEditorAdorner.xaml",
            "/GALVETIX.AppFramework;component/Themes/WidgetWindowStyle.xaml",

            //Common controls
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/CommonConverters.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ColorScheme.xaml",
            
            //Window controls
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/Button.xaml",
            "/GALVETIX.Watch.WidgetFactory;component/Styles/NsControls/ScrollViewer.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/Expander.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ToggleButton.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ToolBar.xaml",

            //Custom controls
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/EnhancedTextBox.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/SlidePaneControlEnterpriseStyle.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/DockPaneControlStyle.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/MessageBoxWinView.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/ClockControl.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/FilterTextBox.xaml",
            "/GALVETIX.Controls;component/CompositeConsoleControls/Resources/Default/FilterComboBoxView.xaml",

            //Notifications
            "/GALVETIX.Controls;component/CustomControls/Bubbles/BubblesControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/ClientTasks/ClientTasksControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/ClientTasks/FinishedClientTasksControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/Notifications/NotificationButtonView.xaml",
            "/GALVETIX.Controls;component/CustomControls/Notifications/NotificationsControlView.xaml",
            "/GALVETIX.Controls;component/CustomControls/Notifications/NotificationView.xaml",

            //General settings controls
            @"/GALVETIX.CompositeConsole;component/Styles/TabWidgetContainer.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/WidgetsSelectorView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/PropertiesDisplayView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/CanvasToolBarView.xaml",
            @"/GALVETIX.CompositeConsole;component/Styles/ExtendedWidgetWindowView.xaml",
            @"/GALVETIX.AppFramework;component/UICore/HeirBaseClasses/UnknownWidgetView.xaml"
        };

        /// <summary>
        /// Constructor
        /// </summary>
        public XamlResourceLoader()
        {
            // SetValue stores ThemeType.Default as a local value on this instance even though it
            // equals the registered default, so the property counts as locally set from the start.
            // Style setters and triggers have lower precedence than a local value and cannot
            // override it while it stays set.
            this.SelectedTheme = ThemeType.Default;
        }

        /// <summary>
        /// Selected theme
        /// </summary>
        public ThemeType SelectedTheme
        {
            // GetValue returns object, so the cast unboxes it to ThemeType. The stored value is
            // always a ThemeType because the registration declared that type and SetValue rejects
            // values of any other type. Like all DependencyObject access, this must run on the
            // thread that owns the instance.
            get { return (ThemeType)this.GetValue(SelectedThemeProperty); }
            // Any ThemeType numeric value passes here, including one not named in the enum,
            // because the registration supplies no validation callback. The value is only stored.
            // No code in this class reads SelectedTheme to choose a path list, so changing it
            // loads or reloads nothing.
            set { this.SetValue(SelectedThemeProperty, value); }
        }

        /// <summary>
        /// Import Resource by key from uri to dictionary
        /// </summary>
        /// <param name="dictionary">destination conditioner</param>
        /// <param name="url">source uri</param>
        /// <param name="panic">is necessary extend logging</param>
        public static void ApplyKeysToDictionary(ResourceDictionary dictionary, Uri url, bool panic = false)
        {
            // The queue drives a breadth-first walk: the dictionary at url is processed first, and
            // its directly merged dictionaries follow in declared order. Queue order is what makes
            // the root's own keys land in the target before any key that exists only in a merged
            // dictionary.
            Queue<ResourceDictionary> Workload = new Queue<ResourceDictionary>();
            // Assigning Source loads and parses the XAML at url right here, filling this temporary
            // dictionary and its MergedDictionaries. A path that cannot be resolved or parsed
            // throws from this line, ending the call before any key from this url reaches
            // dictionary.
            Workload.Enqueue(new ResourceDictionary { Source = url });
            // n counts processed dictionaries, not nesting levels. Only the first pass, for the
            // root at url, sees n == 0 and enqueues merged dictionaries; every later pass skips
            // that step. Trace: root merges A and B, and A merges C. Pass 1 (n=0) enqueues A and B
            // and copies the root's keys. Pass 2 (n=1) copies A's keys without enqueueing C. Pass
            // 3 copies B's keys. Keys defined only in C are never copied.
            ushort n = 0;
            // For a root that merges k dictionaries, the loop runs exactly 1 + k times: once for
            // the root and once for each direct merged dictionary.
            while (Workload.Count > 0)
            {
                // Dequeue order equals enqueue order, so merged dictionaries are handled in the
                // order they are declared in the root file.
                ResourceDictionary SubDictionary = Workload.Dequeue();
                // The deeper level will be created avoidance
                if (n < 1)
                {
                    // Merged dictionaries are queued rather than copied in place, so their keys
                    // come after every key of the root. Among them, the first in declared order
                    // keeps a shared key. WPF's own resource lookup does the opposite: a later
                    // merged dictionary takes precedence over an earlier one.
                    foreach (ResourceDictionary Item in SubDictionary.MergedDictionaries)
                    {
                        // Each Item is the dictionary object held by SubDictionary's
                        // MergedDictionaries collection, so its values are read from the objects
                        // created when the file was loaded above.
                        Workload.Enqueue(Item);
                    }
                }
                // Keys lists only this dictionary's own entries, not those of its merged
                // dictionaries, which is why merged dictionaries need their own pass through the
                // queue. Keys may be strings or other objects, such as the Type that keys an
                // implicit style.
                foreach (var resourceKey in SubDictionary.Keys)
                {
                    // Collisions will be resolved
                    if (!dictionary.Contains(resourceKey))
                    {
                        // panic only matters for keys that are not yet present. When it is false,
                        // which is also the default, the key is copied with no further work.
                        if (panic)
                        {
                            // Where enumerates BaseElements lazily and tests every element, so
                            // each new key builds the whole set of standard controls, a Window
                            // among them. It keeps only those whose exact runtime type equals the
                            // key. Only Type keys can match, such as a style keyed by x:Type
                            // Button; a string key or a subclass type never does. BaseElements
                            // creates fresh instances on every call. Constructing WPF controls
                            // requires an STA thread, so with panic set the call must run on one.
                            foreach (FrameworkElement Element in BaseElements().Where(item => object.Equals(item.GetType(), resourceKey)))
                            {
                            }
                        }
                        // Add throws ArgumentException for a key already present, and the Contains
                        // check above keeps it from reaching that case. Reading
                        // SubDictionary[resourceKey] makes WPF create a value that a loaded
                        // dictionary may still hold in deferred form. Every copied resource is
                        // therefore built now rather than on first lookup, and the target holds
                        // the same object the temporary dictionary created.
                        dictionary.Add(resourceKey, SubDictionary[resourceKey]);
                    }
                }
                // Incrementing after the root's pass is what stops further enqueueing. n only
                // needs to tell the first pass apart from the rest; its size never matters beyond
                // that.
                ++n;
            }
        }

        /// <summary>
        /// Enumerator over standard abstract grafic controls
        /// </summary>
        /// <returns>standard grafic controls</returns>
        private static IEnumerable<FrameworkElement> BaseElements()
        {
            // Button
            yield return new System.Windows.Controls.Button();
            // Expander
            yield return new System.Windows.Controls.Expander();
            // GroupBox
            yield return new System.Windows.Controls.GroupBox();
            // Separator
            yield return new System.Windows.Controls.Separator();
            // ScrollBar
            yield return new System.Windows.Controls.Primitives.ScrollBar();
            // ScrollViewer
            yield return new System.Windows.Controls.ScrollViewer();
            // Thumb
            yield return new System.Windows.Controls.Primitives.Thumb();
            // Window
            yield return new System.Windows.Window();
            // Calendar
            yield return new System.Windows.Controls.Calendar();
            // DatePicker
            yield return new System.Windows.Controls.DatePicker();
            // ContextMenu
            yield return new System.Windows.Controls.ContextMenu();
            // Menu
            yield return new System.Windows.Controls.Menu();
            // ToolBar
            yield return new System.Windows.Controls.ToolBar();
            // CheckBox
            yield return new System.Windows.Controls.CheckBox();
            // ComboBox
            yield return new System.Windows.Controls.ComboBox();
            // ListBox
            yield return new System.Windows.Controls.ListBox();
            // RadioButton
            yield return new System.Windows.Controls.RadioButton();
            // Slider
            yield return new System.Windows.Controls.Slider();
            // TabControl
            yield return new System.Windows.Controls.TabControl();
            // Label
            yield return new System.Windows.Controls.Label();
            // ProgressBar
            yield return new System.Windows.Controls.ProgressBar();
            // Popup
            yield return new System.Windows.Controls.Primitives.Popup();
            // StatusBar
            yield return new System.Windows.Controls.Primitives.StatusBar();
            // TextBlock
            yield return new System.Windows.Controls.TextBlock();
            // ToolTip
            yield return new System.Windows.Controls.ToolTip();
            // TextBox
            yield return new System.Windows.Controls.TextBox();
            // RichTextBox
            yield return new System.Windows.Controls.RichTextBox();
            // PasswordBox
            yield return new System.Windows.Controls.PasswordBox();
            // Image
            yield return new System.Windows.Controls.Image();
            // MediaElement
            yield return new System.Windows.Controls.MediaElement();
            // Decorator
            yield return new System.Windows.Controls.Primitives.BulletDecorator();
        }

        /// <summary>
        /// List concatenation
        /// </summary>
        /// <param name="lists">iterable sequence of sources</param>
        /// <returns>sequence contained all sequences</returns>
        private static List<string> Concat(params IEnumerable<string>[] lists)
        {
            // SelectMany walks the argument sequences in order and yields each one's items in
            // their own order, and ToList copies the result once. With arguments (A, B) and (C),
            // the result is A, B, C; duplicates are kept and nothing is sorted. Because the method
            // is static, the CompositeConsoleThemeFiles field initializer can call it, since a
            // field initializer cannot reference instance members.
            return lists.SelectMany(i => i).ToList();
        }

        /// <summary>
        /// Exterior load function
        /// </summary>
        /// <param name="themeFiles">resource uri</param>
        /// <param name="dictionary">exists resource</param>
        /// <param name="panic">logging</param>
        public void LoadResource(IEnumerable<string> themeFiles, ResourceDictionary dictionary, bool panic = false)
        {
            // Files are applied strictly in sequence order, and each only adds keys the target
            // lacks. The first file that defines a key wins, and keys already in dictionary before
            // the call are never replaced. The method reads no instance state, so any instance, or
            // Instance, gives the same result. An exception from one file stops the loop and
            // leaves keys from earlier files in the target.
            foreach (var themeFile in themeFiles)
            {          
                // UriKind.RelativeOrAbsolute lets the /Assembly;component/path strings become
                // relative URIs, which ResourceDictionary.Source resolves as pack URIs against the
                // application; an absolute pack URI is accepted too. A string that is not a valid
                // URI makes the Uri constructor throw UriFormatException before anything from that
                // entry is loaded. panic is passed through unchanged.
                ApplyKeysToDictionary(dictionary, new Uri(themeFile, UriKind.RelativeOrAbsolute), panic);
            }
        }
    }
}
