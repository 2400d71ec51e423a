namespace GALVETIX.Common.WPF.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LocalizationTool2.LocalizationCore", "1.0.0.0")]
    public class Resources {
        internal const string localizationFileTemplate = "Settings\\lang.{0}.lxml";
        /// <summary>
        /// Special class for correct reading line-localizations from custom xml-file
        /// </summary>
        internal class LocalizationReader {
            internal LocalizationReader() {
                GALVETIX.Localization.LocalizationStorage.SetLocalization("Settings\\lang.en.lxml");
            }
            
            internal void ChangeLocalizationSourceFile(string localizationFileName) {
                GALVETIX.Localization.LocalizationStorage.SetLocalization(localizationFileName);
            }
            
            internal string GetLocalizationString(string resourceName) {
                return GALVETIX.Localization.LocalizationStorage.GetLocalizedString(resourceName);
            }
        }
        
        private static Resources.LocalizationReader localizationReader;
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        static Resources() {
            localizationReader = new Resources.LocalizationReader();
            resourceCulture = new System.Globalization.CultureInfo("en");
            Resources.Instance = new Resources_DO();
            Resources.UpdateProperties();
        }
        
        internal Resources() {
        }

        public static IResources_DO Instance { get; private set; }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new RM(localizationReader);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Occurs when [localization culture changed].
        /// </summary>
        public static event LocalizationCultureChangedDelegate LocalizationCultureChangedEvent;

        /// <summary>
        /// Notifies on changing current localization culture
        /// </summary>
        /// <param name="Culture"></param>
        public delegate void LocalizationCultureChangedDelegate(System.Globalization.CultureInfo Culture);

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                if ((object.ReferenceEquals(resourceCulture, value))) {
                    return;
                }
                resourceCulture = value;

                //find localization file
                if (resourceCulture == null)
                    resourceCulture = System.Globalization.CultureInfo.InvariantCulture;
                string twoLetterISOLanguageName = resourceCulture.TwoLetterISOLanguageName;
                localizationReader.ChangeLocalizationSourceFile(String.Format(localizationFileTemplate, twoLetterISOLanguageName));
                //update non-static properties
                if (LocalizationCultureChangedEvent != null)
                    LocalizationCultureChangedEvent(value);
                UpdateProperties();
            }
        }

        internal static System.Collections.Generic.List<System.Globalization.CultureInfo> GetInstalledCultures() {
            return GALVETIX.Localization.LocalizationStorage.GetInstalledCultures(localizationFileTemplate);
        }

        internal static System.Collections.Generic.List<System.Globalization.CultureInfo> GetInstalledCultures(string folderPath) {
            return GALVETIX.Localization.LocalizationStorage.GetInstalledCultures(System.IO.Path.Combine(folderPath, localizationFileTemplate));
        }

        public static string err_EnLocalization {
            get {
                return ResourceManager.GetString("err_EnLocalization", resourceCulture);
            }
        }
        
        public static string err_OvrLocalization {
            get {
                return ResourceManager.GetString("err_OvrLocalization", resourceCulture);
            }
        }
        
        public static string txtDateTimeCommonConverter_Today {
            get {
                return ResourceManager.GetString("txtDateTimeCommonConverter_Today", resourceCulture);
            }
        }
        
        public static string txtDateTimeCommonConverter_Yesterday {
            get {
                return ResourceManager.GetString("txtDateTimeCommonConverter_Yesterday", resourceCulture);
            }
        }

        private static void UpdateProperties() {
            if (System.Windows.Threading.Dispatcher.CurrentDispatcher.Thread ==
            System.Threading.Thread.CurrentThread)
                UpdatePropertyiesSync();
            else
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new System.Threading.ThreadStart(() =>
                {
                    UpdatePropertyiesSync();
                }));
        }

        private static void UpdatePropertyiesSync() {
            Resources_DO staticsResources = Resources.Instance as Resources_DO;
            if (staticsResources == null)
                return;
            staticsResources.err_EnLocalization = err_EnLocalization;
            staticsResources.err_OvrLocalization = err_OvrLocalization;
            staticsResources.txtDateTimeCommonConverter_Today = txtDateTimeCommonConverter_Today;
            staticsResources.txtDateTimeCommonConverter_Yesterday = txtDateTimeCommonConverter_Yesterday;
        }

        private class RM : global::System.Resources.ResourceManager {
            public RM(Resources.LocalizationReader reader)
                : base("GALVETIX.Common.WPF.Properties.Resources", typeof(Resources).Assembly) {
                this.Reader = reader;
            }

            public Resources.LocalizationReader Reader { get; private set; }

            public override object GetObject(string name, global::System.Globalization.CultureInfo culture) {
                if (Reader == null)
                    return base.GetObject(name, culture);
                string result = Reader.GetLocalizationString(String.Concat("GALVETIX.Common.WPF.Properties.Resources.", name));
                if (result == null)
                    result = base.GetString(name, culture);
                return result;
            }

            public override string GetString(string name, global::System.Globalization.CultureInfo culture) {
                if (Reader == null)
                    return base.GetString(name, culture);
                string result = Reader.GetLocalizationString(String.Concat("GALVETIX.Common.WPF.Properties.Resources.", name));
                if (result == null)
                    result = base.GetString(name, culture);
                if (result == null)
                    return "??? not found";
                return result;
            }
        }

        class Resources_DO : IResources_DO, System.ComponentModel.INotifyPropertyChanged {
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(string name) {
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }

            private string _err_EnLocalization;
        
            private string _err_OvrLocalization;
        
            private string _txtDateTimeCommonConverter_Today;
        
            private string _txtDateTimeCommonConverter_Yesterday;

            public string err_EnLocalization {
                get { return _err_EnLocalization; }
                set {
                    _err_EnLocalization = value;
                    OnPropertyChanged("err_EnLocalization");
                }
            }
            public string err_OvrLocalization {
                get { return _err_OvrLocalization; }
                set {
                    _err_OvrLocalization = value;
                    OnPropertyChanged("err_OvrLocalization");
                }
            }
            public string txtDateTimeCommonConverter_Today {
                get { return _txtDateTimeCommonConverter_Today; }
                set {
                    _txtDateTimeCommonConverter_Today = value;
                    OnPropertyChanged("txtDateTimeCommonConverter_Today");
                }
            }
            public string txtDateTimeCommonConverter_Yesterday {
                get { return _txtDateTimeCommonConverter_Yesterday; }
                set {
                    _txtDateTimeCommonConverter_Yesterday = value;
                    OnPropertyChanged("txtDateTimeCommonConverter_Yesterday");
                }
            }
        }
    }
}
