using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using License;
using GALVETIX.License.LicenseService;
using GALVETIX.License.Properties;
using GALVETIX.License.UsbKey;
using GALVETIX.Time;

namespace GALVETIX.License
{
    public class LicenseInfo
    {
        /// <summary>
        /// The format version is stored shifted left one bit, with the low bit holding
        /// IsLicenseValid. It must therefore stay at 127 or below to fit in the byte.
        /// </summary>
        private const byte C_VERSION = 3;
        private static List<LicenseFeature> s_availableFeatures = new List<LicenseFeature>();
        private static List<KeyValuePair<LicenseFeature, LicenseFeature>> s_featureExpirations = new List<KeyValuePair<LicenseFeature, LicenseFeature>>();
        private static string s_licenseFolder = string.Empty;
        private static string s_currentInstanceName = string.Empty;
        private static LicenseInfo m_default = null;
        internal static LicenseInfo m_current = null;
        private bool m_isUsbLicense = false;
        private string m_usbSerialNumber = string.Empty;
        private List<LicenseFeature> m_allFeatures = new List<LicenseFeature>();
        /// <summary>
        /// Feature lookup ignores case under the current culture, so names differing only in case
        /// collide when added.
        /// </summary>
        private Dictionary<string, LicenseFeatureValue> m_features = new Dictionary<string, LicenseFeatureValue>(StringComparer.CurrentCultureIgnoreCase);

        #region Сервисные статические методы
        /// <summary>
        /// Доступные дополнительно опции лицензии
        /// </summary>
        public static List<LicenseFeature> AvailableFeatures { get { return s_availableFeatures; } }

        /// <summary>
        /// Коллекция срока действия опций лицензии. Позволяет сделать, например, срок действия лицензии - только N дней, но срок действия опций лицензии - дольше.
        /// </summary>
        public static List<KeyValuePair<LicenseFeature, LicenseFeature>> FeatureExpirations { get { return s_featureExpirations; } }

        /// <summary>
        /// Имя текущего экземпляра приложения
        /// </summary>
        public static string CurrentInstanceName { get { return s_currentInstanceName; } }
        /// <summary>
        /// License loaded from service
        /// </summary>
        public static bool LoadedFromService { get; set; }

        /// <summary>
        /// Расширение файлов лицензий
        /// </summary>
        public static string LicenseFileExtention { get { return ".license"; } }

        /// <summary>
        /// Путь к папке поиска файлов лицензий
        /// </summary>
        public static string LicenseFileFolder { get { return s_licenseFolder; } }

        /// <summary>
        /// Возвращает все найденные файлы лицензий в указанном каталоге. Если он не указан - то каталог по умолчанию.
        /// </summary>
        /// <param name="path">Каталог для поиска фалов лицензий</param>
        /// <returns>Список файлов лицензий</returns>
        public static List<string> GetLicenseFiles(string path = null)
        {
            // The path falls back first to the configured licence folder and then to the working
            // directory.
            if (string.IsNullOrWhiteSpace(path))
                path = s_licenseFolder;

            List<string> licFiles = new List<string>();

            if (string.IsNullOrWhiteSpace(path))
                path = Directory.GetCurrentDirectory();

            foreach (string licFileName in Directory.GetFiles(path, "*" + LicenseFileExtention))
            {
                string currLic = Path.GetFileName(licFileName);
                string correctLicense = FormatLicenseFileName(currLic);
                // Only files whose name equals the formatted name are accepted: "x.license" with
                // no instance, or "x.<instance>.license" with one. Files for other instances are
                // skipped.
                if (currLic.Equals(correctLicense, StringComparison.CurrentCultureIgnoreCase))
                    licFiles.Add(licFileName);
            }

            return licFiles;
        }
        /// <summary>
        /// Возвращает строку названия файла лицензии учитывая InstanceName
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string FormatLicenseFileName(string fileName)
        {
            // A name starting with '.' or with no dot yields an empty string, which never matches,
            // so such files are ignored.
            int pos = fileName.IndexOf('.');
            if (pos <= 0)
                return string.Empty;
            string result;
            if (string.IsNullOrWhiteSpace(s_currentInstanceName))
                result = fileName.Substring(0, pos) + LicenseFileExtention;
            else
                result = fileName.Substring(0, pos) + "." + s_currentInstanceName + LicenseFileExtention;
            return result;
        }
        /// <summary>
        /// Устанавливает путь к папке поиска файлов лицензий и текущий тип лицензии
        /// </summary>
        public static void Initialize(string licenseFolder, string instanceName, LicenseFeature[] features, KeyValuePair<LicenseFeature, LicenseFeature>[] expirations = null)
        {
            lock (typeof(LicenseInfo))
            {
                s_licenseFolder = licenseFolder;
                s_currentInstanceName = instanceName;
                s_availableFeatures.Clear();
                s_availableFeatures.AddRange(features);

                s_featureExpirations.Clear();
                if (expirations != null)
                    s_featureExpirations.AddRange(expirations);
                // A UseRalreNexStick feature is always present after initialization, added disabled
                // if the caller did not supply it.
                addUsbStickFeatureDisabled(s_availableFeatures);

                // Clearing the current licence makes the next read of Current reload it with the
                // new settings.
                m_current = null;
            }
        }

        /// <summary>
        /// Лицензия по умолчанию. Если реальный лицензионный файл не обнаружен, то используется эта лицензия.
        /// </summary>
        public static LicenseInfo Default { get { return m_default; } set { m_default = value; } }

        /// <summary>
        /// Текущая активная лицензия.
        /// </summary>
        public static LicenseInfo Current
        {
            get
            {
                // Double-checked locking ensures only one thread runs the full Load chain. Other
                // threads wait on the type lock and then see the result.
                if (m_current == null)
                    lock (typeof(LicenseInfo))
                        if (m_current == null)
                            Load(true);
                return m_current;
            }
        }

        /// <summary>
        /// Возвращает первый файл лицензии в каталоге (по заданию)
        /// </summary>
        /// <param name="directory">Каталог для поиска</param>
        /// <returns>Путь к файлу или пустая строка, если лицензия не найдена</returns>
        private static string findLicenseFile(string directory)
        {
            foreach (string fileName in GetLicenseFiles(directory))
                return fileName;
            return string.Empty;
        }

        /// <summary>
        /// Загрузка лицензии "По умолчанию" - из файла, находящегося в папке сборки
        /// </summary>
        private static void loadFromStartFolder()
        {
            string path = findLicenseFile(s_licenseFolder);
            if (path == string.Empty)
            {
                // Load(bool) creates m_current before calling here, so it is not null on this
                // path.
                m_current.IsLicenseValid = false;
                return;
            }

            Load(path);
        }

        private static void loadFromService()
        {
            LicenseService.LicenseService.LoadLicense(s_currentInstanceName);
        }

        public static LicenseInfo LoadUnsafe(StreamReader stream)
        {
            // Считываем строки из лицензионного файла, и заполняем параметры лицензии
            SortedList license = new SortedList(StringComparer.InvariantCultureIgnoreCase);

            while (stream.EndOfStream == false)
            {
                string valueString = stream.ReadLine();
                int pos = valueString.IndexOf('=');
                if (pos > 0)
                {
                    string key = valueString.Substring(0, pos).Trim();
                    string value = valueString.Substring(pos + 1).Trim();
                    // SortedList.Add throws on a duplicate key, so a file that repeats a key fails
                    // to load. Lines without '=', or starting with it, are skipped.
                    license.Add(key, value);
                }
            }
            var info = new LicenseInfo();
            info.AllFeatures.AddRange(AvailableFeatures);
            LicenseLoader.LoadKeys(info, license);

            // Если не кидалось исключений, то все хорошо
            info.IsLicenseValid = true;

            return info;
        }

        /// <summary>
        /// Загрузка лицензии из USB-ключа
        /// </summary>
        private static void loadFromUsb()
        {
            byte[] data = null;
            try
            {
                foreach (UsbDescriptor descriptor in UsbDescriptor.GetDescriptors())
                {
                    string path = findLicenseFile(descriptor.DiskLetter);
                    // Returning here ends the search at the first key without a licence file, and
                    // also skips the restore below.
                    if (path == string.Empty)
                        return;
                    
                    if (data == null)
                        data = Save();

                    try
                    {
                        Load(path);
                        if (m_current.IsLicenseValid)
                        {
                            m_current.m_isUsbLicense = true;
                            m_current.m_usbSerialNumber = descriptor.SerialNumber;
                            return;
                        }
                    }
                    catch { }
                }
            }
            catch { }

            // This restores the pre-attempt licence state after failed USB loads. Save returns
            // null if nothing was loaded, in which case nothing is restored.
            if (data != null)
                Load(data);
        }
        public static byte[] Save()
        {
            byte[] result = null;
            if (Status.License != null)
            {
                // This returns a copy, so callers cannot change the loaded licence buffer.
                result = new byte[Status.License.Length];
                Buffer.BlockCopy(Status.License, 0, result, 0, Status.License.Length);
            }
            return result;
        }
        public static byte[] LicenseToBytes(LicenseInfo license)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                // The writer is disposed before ToArray so that its buffered output is flushed.
                // MemoryStream.ToArray still works after the stream is closed.
                using (BinaryWriter writer = new BinaryWriter(memStream))
                    license.Serialize(writer);
                return memStream.ToArray();
            }
        }
        public static void Load(LicenseInfo license)
        {
            lock (typeof(LicenseInfo))
            {
                m_current = license;
            }
        }
        public static void Load(byte[] license)
        {
            if (license == null)
                return;
            lock (typeof(LicenseInfo))
            {
                // Status must hold the new licence before LicenseLoader.Load builds the info from
                // it.
                Status.LoadLicense(license);
                m_current = LicenseLoader.Load();
            }
        }

        public static bool TryLoadLicenseFromService(out byte[] license)
        {
            return LicenseService.LicenseService.TryLoadLicense(s_currentInstanceName, out license);
        }

        /// <summary>
        /// Загрузка и проверка лицензии. 
        /// </summary>
        public static void Load(string fileName)
        {
            lock (typeof(LicenseInfo))
            {
                Status.LoadLicense(fileName);
                m_current = LicenseLoader.Load();
            }
        }

        /// <summary>
        /// Analyzes all possible license sources and loads license
        /// </summary>
        public static void Load(bool allowLoadFromService)
        {
            // Sources are tried in order: service, licence folder, USB key, then Default. Each
            // step runs only while the current licence is still invalid.
            LoadedFromService = false;
            // A fresh invalid instance is set first so the source loaders can test and update
            // m_current.
            m_current = new LicenseInfo();
            if (allowLoadFromService)
            {
                loadFromService();
                // The flag is true only if the service actually produced a valid licence.
                LoadedFromService = m_current.IsLicenseValid;
            }
            if (!m_current.IsLicenseValid)
                loadFromStartFolder();
            if (!m_current.IsLicenseValid)
                loadFromUsb();

            if (!m_current.IsLicenseValid && m_default != null)
                Load(m_default);
        }

        public static void Uninitialize()
        {
            RalreNexStickKeeper.ReleaseUsb();
        }

        #endregion

        #region Методы класса
        public void DisableUsbStickFeature()
        {
            findFeature( m_features, EnumFixedFeatures.UseRalreNexStick.ToString());
            if (m_features.ContainsKey(EnumFixedFeatures.UseRalreNexStick.ToString()))
            {
                m_features.Remove(EnumFixedFeatures.UseRalreNexStick.ToString());
                // The entry is replaced, not edited, because LicenseFeatureValue.Value has a
                // private setter. This leaves the stick feature off with an empty serial list.
                m_features.Add(EnumFixedFeatures.UseRalreNexStick.ToString(), new LicenseFeatureValue(false, FeatureDataTypes.SerialList, null));
            }               
        }
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public LicenseInfo()
        {
            IsLicenseValid = false;

            OwnerName =
            ProductName =
            ProductCode =
            ProductVersion =
            LicenseID =
            LicenseCode =
            InstanceName = string.Empty;

            // An empty key set is loaded so that every property starts at the loader's defaults.
            LicenseLoader.LoadKeys(this, new SortedList(StringComparer.InvariantCultureIgnoreCase));
        }
        public SortedList GetKeys()
        {
            SortedList license = new SortedList(StringComparer.InvariantCultureIgnoreCase);
            LicenseLoader.SaveKeys(this, license);
            return license;
        }
        public void SetKeys(SortedList keys)
        {
            LicenseLoader.LoadKeys(this, keys);
        }
        #endregion

        #region Служебные методы
        private static LicenseFeature findFeature(IEnumerable featuresList, string featureName)
        {
            LicenseFeature result = null;
            foreach (object feature in featuresList)
                if ((feature is LicenseFeature) && (string.Compare(((LicenseFeature)feature).Name, featureName, true) == 0))
                {
                    result = (LicenseFeature)feature;
                    break;
                }
            return result;
        }
        private static void addUsbStickFeatureDisabled(List<LicenseFeature> list)
        {
            var feature = findFeature(list, EnumFixedFeatures.UseRalreNexStick.ToString());
            if (feature == null)
            {
                feature = new LicenseFeature(EnumFixedFeatures.UseRalreNexStick.ToString(), Resources.txtUseRalreNexStickFeature, false, FeatureDataTypes.SerialList, null);
                list.Add(feature);
            }
        }
        /// <summary>
        /// Проверяет, идентифицирована ли лицензия (или использовалась ли лицензия по умолчанию)
        /// </summary>
        public bool IsLicenseValid { get; set; }
        /// <summary>
        /// Владелец лицензии
        /// </summary>
        public string OwnerName { get; set; }
        /// <summary>
        /// Название продукта
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// Код продукта
        /// </summary>
        public string ProductCode { get; set; }
        /// <summary>
        /// Версия продукта
        /// </summary>
        public string ProductVersion { get; set; }
        public string ProductShortVersion
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ProductVersion))
                    return string.Empty;
                System.Version result;
                if (System.Version.TryParse(ProductVersion, out result))
                    return result.Major.ToString() + "." + result.Minor.ToString();
                return ProductVersion;
            }
        }
        /// <summary>
        /// Идентификатор лицензии
        /// </summary>
        public string LicenseID { get; set; }

        /// <summary>
        /// Код лицензии
        /// </summary>
        public string LicenseCode { get; set; }
        /// <summary>
        /// Идентификатор экземпляра приложения
        /// </summary>
        public string InstanceName { get; set; }
        /// <summary>
        /// Содержимое файла лицензии (Pdf)
        /// </summary>
        public byte[] PdfLicenseInformation { get; set; }

        /// <summary>
        /// Дата истечения срока действия лицензии. Если null - то это бессрочная лицензия
        /// </summary>
        public DateTimeEx? ExpirationDate { get; set; }
        /// <summary>
        /// Продолжительность ознакомительного периода в часах (при этом работа сервера прерывается)
        /// </summary>
        public int? EvaluationTime { get; set; }
        /// <summary>
        /// Продолжительность ознакомительного периода в часах (при этом работа сервера прерывается)
        /// </summary>
        public int? EvaluationTimeCurrent { get; set; }
        /// <summary>
        /// Дата окончания ознакомительного периода
        /// </summary>
        public DateTimeEx? EvaluationDate { get; set; }
        /// <summary>
        /// Кто создал вариант лицензии
        /// </summary>
        public string LicenseCreator { get; set; }
        /// <summary>
        /// Дата создания варианта лицензии
        /// </summary>
        public DateTimeEx LicenseCreateDate { get; set; }
        /// <summary>
        /// Дата обновления лицензии
        /// </summary>
        public DateTimeEx LicenseUpdateDate { get; set; }
        /// <summary>
        /// Дата релиза, не позже которой может быть выпущена новая версия. 
        /// Если будет выпущена версия сервера позже этой даты, то будет необходимо обновить лицензию,
        /// чтобы хотя бы номер сборки был позже этой даты.
        /// </summary>
        public DateTimeEx ReleaseMaxDate { get; set; }

        /// <summary>
        /// Находится ли текущая лицензия на ключе
        /// </summary>
        public bool IsUsbLicense
        {
            get { return m_isUsbLicense; }
        }
        /// <summary>
        /// Серийный номер USB-ключа
        /// </summary>
        public string UsbSerialNumber { get { return m_usbSerialNumber; } }

        public bool UseAgentCount { get; set; }
        /// <summary>
        /// Число агентов, которые могут работать на сервере (0 - значит нет ограничений)
        /// </summary>
        public int AgentCount { get; set; }
        public bool UseServerHardwares { get; set; }
        /// <summary>
        /// Серийные номера серверов
        /// </summary>
        public List<string> ServerHardwares { get; set; }
        public bool UseSystemTypes { get; set; }
        /// <summary>
        /// Система, в которой можно запускать клиента RalreNex
        /// </summary>
        public List<SystemTypeInfo> SystemTypes { get; set; }
        public bool UseStationSerials { get; set; }
        /// <summary>
        /// Серийный ном рег., на котором можно работать
        /// </summary>
        public List<string> StationSerials { get; set; }
        public bool UseStationCount { get; set; }
        /// <summary>
        /// Число регистраторов (рабочих станций мобильных абонентов), которые могут работать на сервере (0 - значит нет ограничений)
        /// </summary>
        public int StationCount { get; set; }
        public bool UseAgentHardwares { get; set; }

        /// <summary>
        /// Серийные номера агентов
        /// </summary>
        public List<string> AgentHardwares { get; set; }
        public bool UsePeersCount { get; set; }
        /// <summary>
        /// Число серверов, которые могут "общаться" с нашим сервером (не более, чем 5)
        /// </summary>
        public int PeersCount { get; set; }
        public bool UsePeerSerials { get; set; }
        /// <summary>
        /// Серийные номера "общающихся" серверов
        /// </summary>
        public List<string> PeerSerials { get; set; }
        public bool UseDispatcherCount { get; set; }
        /// <summary>
        /// Число диспетчеров (0 - не ограничено)
        /// </summary>
        public int DispatcherCount { get; set; }
        public bool UseUserCount { get; set; }
        /// <summary>
        /// Число пользователей (0 - не ограничено)
        /// </summary>
        public int UserCount { get; set; }
        public bool UseAbonentCount { get; set; }
        /// <summary>
        /// Число мобильных абонентов (0 - не ограничено)
        /// </summary>
        public int AbonentCount { get; set; }

        /// <summary>
        /// Константы с названиями параметров лицензии
        /// </summary>
        public List<LicenseFeature> AllFeatures { get { return m_allFeatures; } }

        /// <summary>
        /// Словарь (псевдоним - доступность) расширенных опций лицензии
        /// </summary>
        public Dictionary<string, LicenseFeatureValue> Features { get { return m_features; } }

        /// <summary>
        /// Записывает состояние класса в поток
        /// </summary>
        /// <param name="writer">Поток записи</param>
        public void Serialize(BinaryWriter writer)
        {
            // For example version 3 with a valid licence writes (3 << 1) | 1 = 7.
            byte ver = (byte)(C_VERSION << 1);
            if (IsLicenseValid)
                ver |= 1;
            writer.Write((byte)ver);

            writer.Write(ExpirationDate != null);
            if (ExpirationDate != null)
                DateTimeExExtensions.Write(writer, (DateTimeEx)ExpirationDate);

            writer.Write(EvaluationTime != null);
            if (EvaluationTime != null)
                writer.Write((int)EvaluationTime);

            writer.Write(EvaluationTimeCurrent != null);
            if (EvaluationTimeCurrent != null)
                writer.Write((int)EvaluationTimeCurrent);

            writer.Write(EvaluationDate != null);
            if (EvaluationDate != null)
                DateTimeExExtensions.Write(writer, (DateTimeEx)EvaluationDate);

            // The counts are written as ushort, so more than 65535 features or expired names would
            // wrap around.
            writer.Write((ushort)AllFeatures.Count);
            foreach (LicenseFeature feature in AllFeatures)
                feature.Serialize(writer);

            SortedList license = new SortedList(StringComparer.InvariantCultureIgnoreCase);
            LicenseLoader.SaveKeys(this, license);
            writer.Write((int)license.Count);
            foreach (DictionaryEntry t in license)
            {
                writer.Write((string)t.Key);
                writer.Write((string)t.Value);
            }

            // Only the names of expired features are stored. Deserialize reapplies the flag after
            // the keys have rebuilt Features.
            List<string> featuresExpired = new List<string>();
            foreach (var item in Features)
                if (item.Value.IsExpired)
                    featuresExpired.Add(item.Key);
            writer.Write((ushort)featuresExpired.Count);
            foreach (string str in featuresExpired)
                writer.Write(str);
        }

        /// <summary>
        /// Читает состояние класса из потока
        /// </summary>
        /// <param name="reader">Поток чтения</param>
        public void Deserialize(BinaryReader reader)
        {
            byte ver = (byte)reader.ReadByte();
            byte version = (byte)(ver >> 1);
            // The low bit of the first byte is validity, and the remaining bits are the format
            // version passed to each feature.
            IsLicenseValid = (ver & 1) != 0;

            if (reader.ReadBoolean())
                if (version > 1)
                    ExpirationDate = DateTimeEx.Deserialize(reader, false);
                else
                    ExpirationDate = new DateTimeEx(reader.ReadInt64(), DateTimeExKind.Utc);
            else
                ExpirationDate = null;

            if (reader.ReadBoolean())
                EvaluationTime = reader.ReadInt32();
            else
                EvaluationTime = null;

            if (reader.ReadBoolean())
                EvaluationTimeCurrent = reader.ReadInt32();
            else
                EvaluationTimeCurrent = null;

            if (reader.ReadBoolean())
                if (version > 1)
                    EvaluationDate = DateTimeEx.Deserialize(reader, false);
                else
                    EvaluationDate = new DateTimeEx(reader.ReadInt64(), DateTimeExKind.Utc);
            else
                EvaluationDate = null;

            AllFeatures.Clear();
            int len = reader.ReadUInt16();
            for (int i = 0; i < len; i++)
            {
                // Each feature receives the stream version so it can skip fields that older
                // writers did not emit.
                var lic = new LicenseFeature(reader, version);
                AllFeatures.Add(lic);
            }

            int cnt = reader.ReadInt32();
            SortedList license = new SortedList(StringComparer.InvariantCultureIgnoreCase);
            for (int i = 0; i < cnt; i++)
            {
                string key = reader.ReadString();
                string value = reader.ReadString();
                license.Add(key, value);
            }
            // Features must be filled here before the expired names are applied below.
            LicenseLoader.LoadKeys(this, license);

            if (version >= 1)
            {
                cnt = reader.ReadUInt16();
                for (int i = 0; i < cnt; i++)
                {
                    string key = reader.ReadString();
                    // The indexer throws if a stored expired name is not among the features that
                    // LoadKeys produced.
                    Features[key].IsExpired = true;
                }
            }
        }
        #endregion
    }
}
