// The strongly typed class of the WPF controls' strings (Resources.resx), in the form of the
// localisation tool's designer classes: a language file (Settings\lang.<culture>.lxml, read by
// GALVETIX.Localization) wins over the embedded resx text.
namespace GALVETIX.Controls.Properties
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.CompilerServices;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LocalizationTool2.LocalizationCore", "1.0.0.0")]
    public class Resources
    {
        internal const string localizationFileTemplate = "Settings\\lang.{0}.lxml";
        private static global::System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture = new CultureInfo("en");

        internal Resources() { }

        /// <summary>Object the XAML bindings read the strings from; it tells them when the culture changes.</summary>
        public static IResources_DO Instance { get; } = new Resources_DO();

        internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new RM());

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set
            {
                if (ReferenceEquals(resourceCulture, value)) return;
                resourceCulture = value ?? CultureInfo.InvariantCulture;
                GALVETIX.Localization.LocalizationStorage.SetLocalization(string.Format(localizationFileTemplate, resourceCulture.TwoLetterISOLanguageName));
                ((Resources_DO)Instance).Refresh();
                Settings.OnCurrentCultureChanged();
            }
        }

        public static string txtTasks_CompletedTasks => ResourceManager.GetString("txtTasks_CompletedTasks", resourceCulture);
        public static string txtTasks_FailedTasks => ResourceManager.GetString("txtTasks_FailedTasks", resourceCulture);
        public static string txt_CountMessages => ResourceManager.GetString("txt_CountMessages", resourceCulture);
        public static string txt_LocalizationEditor_CreateCultureTitle => ResourceManager.GetString("txt_LocalizationEditor_CreateCultureTitle", resourceCulture);
        public static string txt_LocalizationEditor_CultureExistsQuestion => ResourceManager.GetString("txt_LocalizationEditor_CultureExistsQuestion", resourceCulture);
        public static string txt_LocalizationEditor_CultureSaved => ResourceManager.GetString("txt_LocalizationEditor_CultureSaved", resourceCulture);
        public static string txt_LocalizationEditor_LocalizationEditorTitle => ResourceManager.GetString("txt_LocalizationEditor_LocalizationEditorTitle", resourceCulture);
        public static string txt_LocalizationEditor_Warning_BaseCultureOfTheTargetCultureDoesntEqualSourceCulture => ResourceManager.GetString("txt_LocalizationEditor_Warning_BaseCultureOfTheTargetCultureDoesntEqualSourceCulture", resourceCulture);
        public static string txt_LocalizationEditor_DoesntHaveTranslate => ResourceManager.GetString("txt_LocalizationEditor_DoesntHaveTranslate", resourceCulture);
        public static string txt_LocalizationEditor_FormatsNotEquals => ResourceManager.GetString("txt_LocalizationEditor_FormatsNotEquals", resourceCulture);

        private class RM : global::System.Resources.ResourceManager
        {
            public RM() : base("GALVETIX.Controls.Properties.Resources", typeof(Resources).Assembly) { }

            public override string GetString(string name, CultureInfo culture)
            {
                return GALVETIX.Localization.LocalizationStorage.GetLocalizedString("GALVETIX.Controls.Properties.Resources." + name)
                    ?? base.GetString(name, culture) ?? "??? not found";
            }
        }

        private class Resources_DO : IResources_DO, INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void Refresh() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            private static string G([CallerMemberName] string name = null) => ResourceManager.GetString(name, resourceCulture);

            public string txtClose => G();
            public string txtCP_HorizontalLinearGradient => G();
            public string txtCP_ImageBrush => G();
            public string txtCP_RadialGradient => G();
            public string txtCP_SolidBrush => G();
            public string txtCP_VerticalLinearGradient => G();
            public string txtMaximize => G();
            public string txtMinimize => G();
            public string txtOne_RecordsCount => G();
            public string txtRestoreDown => G();
            public string txtVR_Recording => G();
            public string txtVR_TT_Clear => G();
            public string txtVR_TT_Reload => G();
            public string txt_LocalizationEditor_AddImportPath => G();
            public string txt_LocalizationEditor_Close => G();
            public string txt_LocalizationEditor_CreateCultureTitle => G();
            public string txt_LocalizationEditor_CreateTargetCulture => G();
            public string txt_LocalizationEditor_Culture => G();
            public string txt_LocalizationEditor_CultureExistsQuestion => G();
            public string txt_LocalizationEditor_CultureExported => G();
            public string txt_LocalizationEditor_CultureSaved => G();
            public string txt_LocalizationEditor_DoesntHaveTranslate => G();
            public string txt_LocalizationEditor_ExportCulture => G();
            public string txt_LocalizationEditor_ExportPaths => G();
            public string txt_LocalizationEditor_FolderPath => G();
            public string txt_LocalizationEditor_FormatsNotEquals => G();
            public string txt_LocalizationEditor_LocalizationEditorTitle => G();
            public string txt_LocalizationEditor_OK => G();
            public string txt_LocalizationEditor_RemoveImportPath => G();
            public string txt_LocalizationEditor_ResultFilePath => G();
            public string txt_LocalizationEditor_Save => G();
            public string txt_LocalizationEditor_SourceCultureFile => G();
            public string txt_LocalizationEditor_SourceText => G();
            public string txt_LocalizationEditor_TargetCultureFile => G();
            public string txt_LocalizationEditor_TargetText => G();
            public string txt_LocalizationEditor_Warning_BaseCultureOfTheTargetCultureDoesntEqualSourceCulture => G();
            public string txt_TT_Calendar => G();
            public string txtCP_ColorPicker => G();
            public string txtEx_ErrorTit => G();
            public string txtEx_InformationTit => G();
            public string txtEx_NoneTit => G();
            public string txtEx_QuestionTit => G();
            public string txtEx_WarningTit => G();
            public string txtBtnCancel => G();
            public string txtBtnOk => G();
            public string txtBtn_No => G();
            public string txtBtn_Yes => G();
            public string txt_CountMessages => G();
            public string txt_Messages => G();
            public string txt_next => G();
            public string txt_previous => G();
            public string txt_Copy => G();
            public string txt_Cut => G();
            public string txt_Paste => G();
            public string txtCP_Color => G();
            public string txt_Pin => G();
            public string txt_Unpin => G();
            public string txt_Tasks => G();
            public string txtTasks_CompletedTasks => G();
            public string txtTasks_FailedTasks => G();
            public string txt_Decrease => G();
            public string txt_Increase => G();
            public string txtWin_ChangeState => G();
            public string txtBtn_CopyTo => G();
            public string txtBtn_SaveLogs => G();
            public string txt_Agreement => G();
            public string txt_BDTrbo => G();
            public string txt_FAQ => G();
            public string txt_LastSaved => G();
            public string txt_License => G();
            public string txt_QuickSupporttool => G();
            public string txt_Support => G();
            public string txtAbout_LastSaved => G();
            public string txtAbout_KnowledgeBase => G();
            public string txtAbout_QuickSupportTool => G();
            public string txtAbout_ServiceLevelAgreement => G();
            public string txt_ClearAll => G();
            public string txtGrid_DragColumnsHere => G();
            public string txt_NoTasksInProcess => G();
            public string txtFilter => G();
            public string txt_NoNotifications => G();
            public string txtVersion => G();
            public string txt_SearchWatermark => G();
            public string txt_SearchCancelTooltip => G();
            public string txtVR_CallDuration => G();
            public string txtAbout_Documentation => G();
            public string txt_Documentation => G();
            public string txt_ActiveTasks => G();
            public string txtAbout_NeverInIhisSession => G();
            public string txtNotificationType_Alarm => G();
            public string txtNotificationType_RTT => G();
            public string txtNotificationType_Warning => G();
        }
    }

    /// <summary>Settings of the controls library: tells listeners when the strings' culture changes.</summary>
    internal static class Settings
    {
        public static event EventHandler CurrentCultureChanged;
        internal static void OnCurrentCultureChanged() => CurrentCultureChanged?.Invoke(null, EventArgs.Empty);
    }
}
