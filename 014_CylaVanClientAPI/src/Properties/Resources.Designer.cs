namespace CylaVan.ClientAPI.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CylaVan.ClientAPI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный метод аутентификации не включен на сервере..
        /// </summary>
        internal static string Error_AuthMethDisabled {
            get {
                return ResourceManager.GetString("Error_AuthMethDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректный ответ от сервера..
        /// </summary>
        internal static string Error_IncorrectServerResponse {
            get {
                return ResourceManager.GetString("Error_IncorrectServerResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер недоступен, поскольку имеет неверный тип..
        /// </summary>
        internal static string Error_InvalidServerType {
            get {
                return ResourceManager.GetString("Error_InvalidServerType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия сервера не совпадает с версией консоли..
        /// </summary>
        internal static string Error_InvalidServerVersion {
            get {
                return ResourceManager.GetString("Error_InvalidServerVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время ожидания операции истекло..
        /// </summary>
        internal static string Error_OperationTimeout {
            get {
                return ResourceManager.GetString("Error_OperationTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер не отвечает..
        /// </summary>
        internal static string Error_ServerNotResponse {
            get {
                return ResourceManager.GetString("Error_ServerNotResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Connection error..
        /// </summary>
        internal static string Error_ServerNotResponse1 {
            get {
                return ResourceManager.GetString("Error_ServerNotResponse1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лицензия не предусматривает использование этой функции..
        /// </summary>
        internal static string Exception_FeatureNotLicensed {
            get {
                return ResourceManager.GetString("Exception_FeatureNotLicensed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно открыть сессию. Пожалуйста, проверьте сетевое соединение и настройки VPN, используемые для VoIP соединения:
        ///
        ///Моя система -&gt; Свойства -&gt; вкладка Подключения.
        ///
        ///Выберите необходимое подключение -&gt; Свойства.
        ///
        ///Дважды кликните по протоколу TCP/IP.
        ///
        ///Внесите параметры подключения, используемого для подключения по VPN..
        /// </summary>
        internal static string Info_CannotOpenVoIPConnection {
            get {
                return ResourceManager.GetString("Info_CannotOpenVoIPConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соединение с сервером...
        /// </summary>
        internal static string Info_UpgradeConnect {
            get {
                return ResourceManager.GetString("Info_UpgradeConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копирование файлов обновления...
        /// </summary>
        internal static string Info_UpgradeCopy {
            get {
                return ResourceManager.GetString("Info_UpgradeCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление завершено..
        /// </summary>
        internal static string Info_UpgradeFinish {
            get {
                return ResourceManager.GetString("Info_UpgradeFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка файлов обновления...
        /// </summary>
        internal static string Info_UpgradeLoad {
            get {
                return ResourceManager.GetString("Info_UpgradeLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подготовка к обновлению...
        /// </summary>
        internal static string Info_UpgradePrepare {
            get {
                return ResourceManager.GetString("Info_UpgradePrepare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Распаковка файлов обновления...
        /// </summary>
        internal static string Info_UpgradeUnpack {
            get {
                return ResourceManager.GetString("Info_UpgradeUnpack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt; Неизвестно &gt;.
        /// </summary>
        internal static string Version_Unknown {
            get {
                return ResourceManager.GetString("Version_Unknown", resourceCulture);
            }
        }
    }
}
