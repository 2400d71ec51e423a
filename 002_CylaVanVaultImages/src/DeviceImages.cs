using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Collections.Concurrent;
using CylaVan.Objects;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Images;
using System.Windows.Forms;
using CylaVan.Vault.Images.Sets;
using CylaVan.Vault.Images.Sets.Sets.CalneLiaSets;
using GALVETIX.Lock;
using CylaVan.Vault.Images.Sets.Sets;
using CylaVan.DeviceWorkflow;
using GALVETIX.License;
using BelneLin.Common;
using System.IO;
using System.Drawing.Imaging;

namespace CylaVan.Vault.Images
{
    /// <summary>
    /// Кэш картинок для Объектов
    /// Кеширует и выключает в себя неактивные картинки
    /// </summary>
    public class DeviceImages
    {
        #region Constants and Readonly fields
        /// <summary>
        /// ImageFormat for the icon format, passed to Image.Save in GetDeviceImagePath so files are
        /// written as .ico.
        /// </summary>
        private static readonly ImageFormat m_formatIcon = new ImageFormat(new Guid("{b96b3cb5-0728-11d3-9d7b-0000f81ef32e}"));
        #endregion

        #region Fields

        /// <summary>
        /// Потоко-безопасная коллекция всех наборов иконок, которые используются в программе
        /// </summary>
        private ConcurrentDictionary<Guid, BaseDeviceIconSet> m_deviceIconSets = new ConcurrentDictionary<Guid, BaseDeviceIconSet>();

        //Символ по умолчанию для объекта, если он не задан явно
        private BaseDeviceIconSet m_defaultIconSet = new PortableIconSet();

        /// <summary>
        /// Словарь файлов иконок, сохраненных на диск
        /// </summary>
        private Dictionary<DeviceImageKey, string> m_filesCache = new Dictionary<DeviceImageKey, String>();

        /// <summary>
        /// Хранилище средних цветов иконок, используется в Легенде для отрисовки соответствующего фона
        /// Ключ имеет следующую структру:
        /// [ImageSize]_[DeviceImageInfo]_[Цвет фона]
        /// </summary>
        private readonly Dictionary<string, Color> m_averageColors = new Dictionary<string, Color>();

        /// <summary>
        /// Кеш картинок по ключу для каждого размера
        /// </summary>
        private Dictionary<DeviceImageKey, Image> m_images16 = new Dictionary<DeviceImageKey, Image>();
        private Dictionary<DeviceImageKey, Image> m_images24 = new Dictionary<DeviceImageKey, Image>();
        private Dictionary<DeviceImageKey, Image> m_images32 = new Dictionary<DeviceImageKey, Image>();
        private Dictionary<DeviceImageKey, Image> m_images48 = new Dictionary<DeviceImageKey, Image>();
        #endregion

        #region Properties

        /// <summary>
        /// Существующие сеты иконок в отсортированном по умолчанию виде
        /// </summary>
        public List<BaseDeviceIconSet> IconSets
        {
            get
            {
                // Returns a new sorted list on each call, so callers may change it without
                // affecting the shared collection.
                using (LockManager.Lock(m_deviceIconSets))
                {
                    List<BaseDeviceIconSet> sets = new List<BaseDeviceIconSet>();

                    foreach (var iconSet in m_deviceIconSets.Values)
                    {
                        sets.Add(iconSet);
                    }

                    sets.Sort(baseDeviceIconSetSorter);

                    return sets;
                }
            }
        }

        /// <summary>
        /// Возвращает потоко-безопасную коллекцию всех сетов иконок для использования при передаче между SDK
        /// так же, как и в UI компоненте
        /// </summary>
        public ConcurrentDictionary<Guid, BaseDeviceIconSet> RawIconSets
        {
            get
            {
                // The lock only covers handing out the reference. Later changes through the
                // returned dictionary are outside it.
                using (LockManager.Lock(m_deviceIconSets))
                {
                    return m_deviceIconSets;
                }
            }
        }
        
        /// <summary>
        /// Id набора иконок, который используется для объекта по умолчанию
        /// </summary>
        public Guid DefaultIconSetGuid
        {
            get
            {
                // Guid.Empty is returned only if the default set is null, which the field
                // initializer and the setter never produce.
                return m_defaultIconSet != null ? m_defaultIconSet.IconSetGuid : Guid.Empty;
            }
            set
            {
                // An unknown Guid leaves the current default set unchanged. The search goes
                // through IconSets, so it takes its lock and builds a sorted copy.
                if (m_defaultIconSet == null || m_defaultIconSet.IconSetGuid != value)
                {
                    //Получаем сет иконок по указанному Guid из потоко-безопасной коллекции
                    foreach (var iconSet in IconSets)
                    {
                        if (iconSet.IconSetGuid == value)
                        {
                            m_defaultIconSet = iconSet;
                            return;
                        }
                    }
                }
            }
        }

        private ImageList Images16
        {
            get
            {
                return Settings.Images.DeviceImages16;
            }
        }

        private ImageList Images24
        {
            get
            {
                return Settings.Images.DeviceImages24;
            }
        }

        private ImageList Images32
        {
            get
            {
                return Settings.Images.DeviceImages32;
            }
        }

        private ImageList Images48
        {
            get
            {
                return Settings.Images.DeviceImages48;
            }
        }

        private string ImagesDirectory
        {
            get
            {
                return Settings.ConsoleImageSetsDirectory;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Инициализация имеющихся наборов иконок
        /// Должно вызываться в первую очередь при инициализации базы данных, т.к. на профиле завязаны Объекты
        /// </summary>
        public void InitIconSets(IEnumerable<CustomDeviceIconSet> iconSets)
        {
            // The clear and refill run under one lock so IconSets and RawIconSets never see a
            // half-built collection through LockManager. TryAdd keeps the first entry for a Guid,
            // so a custom set whose Guid matches a built-in set is ignored.
            using (LockManager.Lock(m_deviceIconSets))
            {
                m_deviceIconSets.Clear();
                m_deviceIconSets.TryAdd(new MobileIconSet().IconSetGuid, new MobileIconSet());
                m_deviceIconSets.TryAdd(new PortableIconSet().IconSetGuid, new PortableIconSet());
                m_deviceIconSets.TryAdd(new ShipIconSet().IconSetGuid, new ShipIconSet());
                m_deviceIconSets.TryAdd(new MotoIconSet().IconSetGuid, new MotoIconSet());
                m_deviceIconSets.TryAdd(new BicycleIconSet().IconSetGuid, new BicycleIconSet());
                m_deviceIconSets.TryAdd(new BusIconSet().IconSetGuid, new BusIconSet());
                m_deviceIconSets.TryAdd(new TruckIconSet().IconSetGuid, new TruckIconSet());
                m_deviceIconSets.TryAdd(new Tank1IconSet().IconSetGuid, new Tank1IconSet());
                m_deviceIconSets.TryAdd(new Tank2IconSet().IconSetGuid, new Tank2IconSet());
                m_deviceIconSets.TryAdd(new FirefighterIconSet().IconSetGuid, new FirefighterIconSet());
                m_deviceIconSets.TryAdd(new HelicopterIconSet().IconSetGuid, new HelicopterIconSet());
                m_deviceIconSets.TryAdd(new PolicemanIconSet().IconSetGuid, new PolicemanIconSet());
                m_deviceIconSets.TryAdd(new Train1IconSet().IconSetGuid, new Train1IconSet());
                m_deviceIconSets.TryAdd(new Train2IconSet().IconSetGuid, new Train2IconSet());
                m_deviceIconSets.TryAdd(new ExcavatorIconSet().IconSetGuid, new ExcavatorIconSet());
                m_deviceIconSets.TryAdd(new DumptruckIconSet().IconSetGuid, new DumptruckIconSet());
                m_deviceIconSets.TryAdd(new HoistIconSet().IconSetGuid, new HoistIconSet());
                m_deviceIconSets.TryAdd(new TugIconSet().IconSetGuid, new TugIconSet());
                m_deviceIconSets.TryAdd(new BoatIconSet().IconSetGuid, new BoatIconSet());
                m_deviceIconSets.TryAdd(new Firefighter2IconSet().IconSetGuid, new Firefighter2IconSet());
                m_deviceIconSets.TryAdd(new DoctorIconSet().IconSetGuid, new DoctorIconSet());
                m_deviceIconSets.TryAdd(new FirstAidIconSet().IconSetGuid, new FirstAidIconSet());
                m_deviceIconSets.TryAdd(new WaterIconSet().IconSetGuid, new WaterIconSet());
                m_deviceIconSets.TryAdd(new FenceIconSet().IconSetGuid, new FenceIconSet());
                m_deviceIconSets.TryAdd(new CoachIconSet().IconSetGuid, new CoachIconSet());

                // Custom sets are added after the built-in ones and before the licensed military
                // sets. On any Guid collision the earlier entry stays.
                foreach (CustomDeviceIconSet item in iconSets)
                {
                    m_deviceIconSets.TryAdd(item.IconSetGuid, item);
                }

                // army icons
                if (LicenseValidator.TestFeature(LicenseFeatures.ArmyIcons))
                {
                    #region Infantery
                    m_deviceIconSets.TryAdd(new InfanteryISet().IconSetGuid, new InfanteryISet());
                    m_deviceIconSets.TryAdd(new InfanteryXSet().IconSetGuid, new InfanteryXSet());
                    m_deviceIconSets.TryAdd(new InfanteryIISet().IconSetGuid, new InfanteryIISet());
                    m_deviceIconSets.TryAdd(new InfanteryXXSet().IconSetGuid, new InfanteryXXSet());
                    m_deviceIconSets.TryAdd(new InfanteryIIISet().IconSetGuid, new InfanteryIIISet());
                    m_deviceIconSets.TryAdd(new InfanteryXXXSet().IconSetGuid, new InfanteryXXXSet());
                    #endregion

                    #region Kavaleri Tank
                    m_deviceIconSets.TryAdd(new KavaleriTankI().IconSetGuid, new KavaleriTankI());
                    m_deviceIconSets.TryAdd(new KavaleriTankII().IconSetGuid, new KavaleriTankII());
                    m_deviceIconSets.TryAdd(new KavaleriTankIII().IconSetGuid, new KavaleriTankIII());
                    m_deviceIconSets.TryAdd(new KavaleriTankX().IconSetGuid, new KavaleriTankX());
                    m_deviceIconSets.TryAdd(new KavaleriTankXX().IconSetGuid, new KavaleriTankXX());
                    m_deviceIconSets.TryAdd(new KavaleriTankXXX().IconSetGuid, new KavaleriTankXXX());
                    #endregion

                    #region Artileri
                    m_deviceIconSets.TryAdd(new ArtileriI().IconSetGuid, new ArtileriI());
                    m_deviceIconSets.TryAdd(new ArtileriII().IconSetGuid, new ArtileriII());
                    m_deviceIconSets.TryAdd(new ArtileriIII().IconSetGuid, new ArtileriIII());
                    m_deviceIconSets.TryAdd(new ArtileriX().IconSetGuid, new ArtileriX());
                    m_deviceIconSets.TryAdd(new ArtileriXX().IconSetGuid, new ArtileriXX());
                    m_deviceIconSets.TryAdd(new ArtileriXXX().IconSetGuid, new ArtileriXXX());
                    #endregion

                    #region Arhanud
                    m_deviceIconSets.TryAdd(new ArhanudI().IconSetGuid, new ArhanudI());
                    m_deviceIconSets.TryAdd(new ArhanudII().IconSetGuid, new ArhanudII());
                    m_deviceIconSets.TryAdd(new ArhanudIII().IconSetGuid, new ArhanudIII());
                    m_deviceIconSets.TryAdd(new ArhanudX().IconSetGuid, new ArhanudX());
                    m_deviceIconSets.TryAdd(new ArhanudXX().IconSetGuid, new ArhanudXX());
                    m_deviceIconSets.TryAdd(new ArhanudXXX().IconSetGuid, new ArhanudXXX());
                    #endregion

                    #region Zeni
                    m_deviceIconSets.TryAdd(new ZeniI().IconSetGuid, new ZeniI());
                    m_deviceIconSets.TryAdd(new ZeniII().IconSetGuid, new ZeniII());
                    m_deviceIconSets.TryAdd(new ZeniIII().IconSetGuid, new ZeniIII());
                    m_deviceIconSets.TryAdd(new ZeniX().IconSetGuid, new ZeniX());
                    m_deviceIconSets.TryAdd(new ZeniXX().IconSetGuid, new ZeniXX());
                    m_deviceIconSets.TryAdd(new ZeniXXX().IconSetGuid, new ZeniXXX());
                    #endregion

                    #region Hubungan
                    m_deviceIconSets.TryAdd(new HubI().IconSetGuid, new HubI());
                    m_deviceIconSets.TryAdd(new HubII().IconSetGuid, new HubII());
                    m_deviceIconSets.TryAdd(new HubIII().IconSetGuid, new HubIII());
                    m_deviceIconSets.TryAdd(new HubX().IconSetGuid, new HubX());
                    m_deviceIconSets.TryAdd(new HubXX().IconSetGuid, new HubXX());
                    m_deviceIconSets.TryAdd(new HubXXX().IconSetGuid, new HubXXX());
                    #endregion

                    #region Kesehatan
                    m_deviceIconSets.TryAdd(new KesehatanI().IconSetGuid, new KesehatanI());
                    m_deviceIconSets.TryAdd(new KesehatanII().IconSetGuid, new KesehatanII());
                    m_deviceIconSets.TryAdd(new KesehatanIII().IconSetGuid, new KesehatanIII());
                    m_deviceIconSets.TryAdd(new KesehatanX().IconSetGuid, new KesehatanX());
                    m_deviceIconSets.TryAdd(new KesehatanXX().IconSetGuid, new KesehatanXX());
                    m_deviceIconSets.TryAdd(new KesehatanXXX().IconSetGuid, new KesehatanXXX());
                    #endregion
                }
            }
        }

        /// <summary>
        /// Получает индекс картинки объекта, по информации о его состоянии и набору цветов для отображение состояний,
        /// перерисовывает и кеширует картинку, если требуется
        /// </summary>
        /// <param name="device">Объект, для которого получаем индекс картинки</param>
        /// <param name="deviceStateColors">Набор цветов состояний</param>
        /// <param name="size">Размер иконки</param>
        /// <param name="imageInfo">Выходной параметр, который отражает информацию, выведенную на картинку</param>
        public int GetDeviceImageIndex(Device device, DeviceStateColors deviceStateColors, ImageSize size, out DeviceImageInfo imageInfo, out DeviceImageKey key, bool alwaysActive = false)
        {
            return getDeviceImageIndex(device, size, deviceStateColors, out key, out imageInfo, alwaysActive);
        }

        public int GetTreeDeviceImageIndex(Device device, DeviceStateColors deviceStateColors, ImageSize size)
        {
            DeviceImageInfo info;
            Guid iconSetGuid;
            CalcDeviceImageInfo(device, out iconSetGuid, out info);

            // Tree icons use a separate key (forTree), so they are cached apart from map icons
            // with the same state.
            return calcImageIndex(iconSetGuid, info, deviceStateColors, size, true, out _);
        }

        public int GetTreeDefaultDeviceImageIndex(DeviceImageInfo info, DeviceStateColors deviceStateColors, ImageSize size)
        {
            return calcImageIndex(m_defaultIconSet.IconSetGuid, info, deviceStateColors, size, true, out _);
        }

        /// <summary>
        /// Gets device image key
        /// </summary>
        /// <param name="device"></param>
        /// <param name="deviceStateColors"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public DeviceImageKey GetDeviceImageKey(Device device, DeviceStateColors deviceStateColors, ImageSize size)
        {
            DeviceImageKey key;

            getDeviceImageIndex(device, size, deviceStateColors, out key, out _);

            return key;
        }

        /// <summary>
        /// Получает изображение объекта, по информации о его состоянии и набору цветов для отображение состояний,
        /// перерисовывает и кеширует картинку, если требуется
        /// </summary>
        /// <param name="device">Объект, для которого получаем картинку</param>
        /// <param name="deviceStateColors">Набор цветов состояний</param>
        /// <param name="size">Размер иконки</param>
        public Image GetDeviceImage(Device device, DeviceStateColors deviceStateColors, ImageSize size, bool alwaysActive = false)
        {
            DeviceImageInfo info;
            return GetDeviceImage(device, deviceStateColors, size, out info, alwaysActive);
        }

        /// <summary>
        /// GetDeviceImage band cache image.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Image GetDeviceImage(DeviceImageKey key)
        {
            // Images looked up by key use the default state colors for rendering when the
            // ImageList does not already hold that key.
            int index = calcImageIndex(key, DeviceStateColors.GetDefault());

            ImageList imageList = getImageList(key.Size);
            Dictionary<DeviceImageKey, Image> dict = getImageDictionary(key.Size);

            // Keeps one Image per key so repeated calls return the same object instead of pulling
            // a new copy from the ImageList each time. The entry is never refreshed or removed.
            if (!dict.ContainsKey(key))
            {
                dict[key] = imageList.Images[index];
            }

            return dict[key];
        }

        /// <summary>
        /// Получает изображение объекта, по информации о его состоянии и набору цветов для отображение состояний,
        /// перерисовывает и кеширует картинку, если требуется
        /// </summary>
        /// <param name="device">Объект, для которого получаем картинку</param>
        /// <param name="deviceStateColors">Набор цветов состояний</param>
        /// <param name="size">Размер иконки</param>
        /// <param name="imageInfo">Выходной параметр, который отражает информацию, выведенную на картинку</param>
        /// <param name="alwaysActive">Игнорировать состояние устройства (иконка остается активной)</param>
        public Image GetDeviceImage(Device device, DeviceStateColors deviceStateColors, ImageSize size, out DeviceImageInfo imageInfo, bool alwaysActive = false)
        {
            int index = GetDeviceImageIndex(device, deviceStateColors, size, out imageInfo, out DeviceImageKey key, alwaysActive);

            ImageList imageList = getImageList(size);
            Dictionary<DeviceImageKey, Image> dict = getImageDictionary(size);

            // Same per-size memo as above. Entries are never evicted.
            if (!dict.ContainsKey(key))
            {
                dict[key] = imageList.Images[index];
            }

            return dict[key];
        }

        /// <summary>
        /// Получает изображение объекта, по информации о его состоянии и набору цветов для отображение состояний,
        /// </summary>
        /// <param name="iconSet">Набор иконок для отображения объекта</param>
        /// <param name="info">Объект</param>
        /// <param name="deviceStateColors">Набор цветов состояний</param>
        /// <param name="size">Размер иконки</param>
        public Image GetDeviceImage(BaseDeviceIconSet iconSet, DeviceImageInfo info, DeviceStateColors deviceStateColors, ImageSize size)
        {
            Guid iconSetGuid = iconSet != null ? iconSet.IconSetGuid : m_defaultIconSet.IconSetGuid;
            return GetDeviceImage(iconSetGuid, info, deviceStateColors, size);
        }
        public Image GetDeviceImage(Guid iconSetGuid, DeviceImageInfo info, DeviceStateColors deviceStateColors, ImageSize size)
        {
            ImageList imageList = getImageList(size);

            int index = calcImageIndex(iconSetGuid, info, deviceStateColors, size, false, out _);

            return imageList.Images[index];
        }

        /// <summary>
        /// Получает индекс изображения объекта для стандартного набора иконок, по информации о его состоянии и набору цветов для отображение состояний,
        /// перерисовывает и кеширует картинку, если требуется
        /// </summary>
        /// <param name="iconSet">Набор иконок для отображения объекта</param>
        /// <param name="info">Объект</param>
        /// <param name="deviceStateColors">Набор цветов состояний</param>
        /// <param name="size">Размер иконки</param>
        public int GetDeviceImageIndex(BaseDeviceIconSet iconSet, DeviceImageInfo info, DeviceStateColors deviceStateColors, ImageSize size)
        {
            Guid iconSetGuid = iconSet != null ? iconSet.IconSetGuid : m_defaultIconSet.IconSetGuid;
            return calcImageIndex(iconSetGuid, info, deviceStateColors, size, false, out _);
        }

        /// <summary>
        /// Получает изображение объекта, по информации о его состоянии и набору цветов для отображение состояний,
        /// перерисовывает и кеширует картинку, если требуется
        /// </summary>
        /// <param name="info">Объект</param>
        /// <param name="deviceStateColors">Набор цветов состояний</param>
        /// <param name="size">Размер иконки</param>
        public Image GetDefaultDeviceImage(DeviceImageInfo info, DeviceStateColors deviceStateColors, ImageSize size)
        {
            ImageList imageList = getImageList(size);
            int index = GetDefaultDeviceImageIndex(info, deviceStateColors, size);

            // calcImageIndex returns -1 when the key is still missing after caching, and that case
            // gives null here.
            if (index >= 0)
            {
                return imageList.Images[index];
            }

            return null;
        }

        /// <summary>
        /// Получает индекс изображения объекта, по информации о его состоянии и набору цветов для отображение состояний,
        /// перерисовывает и кеширует картинку, если требуется
        /// </summary>
        /// <param name="info">Объект</param>
        /// <param name="deviceStateColors">Набор цветов состояний</param>
        /// <param name="size">Размер иконки</param>
        public int GetDefaultDeviceImageIndex(DeviceImageInfo info, DeviceStateColors deviceStateColors, ImageSize size)
        {
            return calcImageIndex(m_defaultIconSet.IconSetGuid, info, deviceStateColors, size, false, out _);
        }

        /// <summary>
        /// Получает картинку объекта по ключевому значению, которое должно быть установлено в одном из наборов глобальных иконок
        /// </summary>
        /// <param name="imageKey">Ключевое значение</param>
        public Image GetDeviceImageByKey(String imageKey)
        {
            // Searches the sizes from smallest to largest, so a key present in several lists
            // returns the 16-pixel image.
            if (Images16.Images.ContainsKey(imageKey))
            {
                return Images16.Images[imageKey];
            }

            if (Images24.Images.ContainsKey(imageKey))
            {
                return Images24.Images[imageKey];
            }

            if (Images32.Images.ContainsKey(imageKey))
            {
                return Images32.Images[imageKey];
            }

            if (Images48.Images.ContainsKey(imageKey))
            {
                return Images48.Images[imageKey];
            }

            return null;
        }

        /// <summary>
        /// Возвращает путь к файлу иконки, соответствующей объекту с заданной информацией о состоянии и цветам состояний.
        /// В случае неоходимости создает новую иконку и сохраняет ее в локальный каталог.
        /// </summary>
        /// <param name="device">Объект, для которого нужно получить иконку</param>
        public string GetDeviceImagePath(Device device, DeviceStateColors deviceStateColors, ImageSize size)
        {
            DeviceImageKey key = null;
            getDeviceImageIndex(device, size, deviceStateColors, out key, out _);

            // Lock file access
            using (LockManager.Lock(m_filesCache))
            {
                if (!m_filesCache.ContainsKey(key))
                {
                    // The image is looked up by the key string that getDeviceImageIndex just
                    // ensured is present. It is cloned so the saved copy is separate from the
                    // ImageList entry.
                    Image img = (Image)getImageList(size).Images[key.ToString()].Clone();
                    string fileName = getImageFileName(key.ToString());

                    // Сохраняем картинку в файл в формате ico
                    img.Save(fileName, m_formatIcon);

                    if (!m_filesCache.ContainsKey(key))
                    {
                        m_filesCache.Add(key, fileName);
                    }
                }

                return m_filesCache[key];
            }
        }

        /// <summary>
        /// Возвращает средний цвет иконки, для указанного объекта и параметров состояния
        /// </summary>
        /// <param name="device">Объект</param>
        /// <param name="deviceStateColors">Параметры цвета для состояний</param>
        /// <param name="size">Размер иконки</param>
        public Color GetAverageImageColor(Device device, DeviceStateColors deviceStateColors, ImageSize size)
        {
            DeviceImageInfo imageInfo;
            Guid iconSetGuid;
            CalcDeviceImageInfo(device, out iconSetGuid, out imageInfo);

            DeviceStateColor info = deviceStateColors.GetDeviceStateColor(imageInfo);
            // The cache key includes the state color choice. Example: size 32 with a custom ARGB
            // value gives "32_<info>_1+<argb>", while the default color for state 5 gives
            // "32_<info>_0+5".
            string stateColor = info != null ? (info.UseCustomColor ? "_1+" + info.CustomColor.ToArgb() : "_0+" + ((int)info.ImageInfo)) : String.Empty;

            // When a state color is found, its ImageInfo replaces the computed one, both in the
            // key and in the background color lookup.
            if (info != null)
            {
                imageInfo = info.ImageInfo;
            }

            string key = "" + ((int)size) + '_' + ((int)imageInfo) + stateColor;
            // m_averageColors is a plain Dictionary with no lock, so this method assumes calls
            // from a single thread.
            if (!m_averageColors.ContainsKey(key))
            {
                // An unknown icon set Guid falls back to the default set.
                BaseDeviceIconSet iconSet = m_deviceIconSets.ContainsKey(iconSetGuid) ? m_deviceIconSets[iconSetGuid] : m_defaultIconSet;

                m_averageColors[key] = iconSet.GetBackgroundAverageColor(deviceStateColors, imageInfo, size);
            }

            return m_averageColors[key];
        }

        /// <summary>
        /// Не используется, кеш иконок не очищается
        /// </summary>
        public void ClearCache()
        {
        }

        #endregion

        #region Public static methods

        /// <summary>
        /// Calcs image index parameters from device state
        /// </summary>
        /// <param name="device"></param>
        /// <param name="iconSetGuid"></param>
        /// <param name="imageInfo"></param>
        public static void CalcDeviceImageInfo(Device device, out Guid iconSetGuid, out DeviceImageInfo imageInfo, bool alwaysActive = false)
        {
            iconSetGuid = device.IconSetGuid;

            // По приоритетности: Если есть состояния более высокого уровня - игнорируем более низкого

            // Статусная опасность (CRITICAL)
            if (device.StatusSeverity == SeverityLevel.Critical)
            {
                imageInfo = DeviceImageInfo.Emergency;
            }

            // Disabled
            else if ((device.State & UIDeviceState.Disabled) != 0)
            {
                imageInfo = DeviceImageInfo.NoLink;
            }

            // Фатальная ошибка
            else if ((device.State & UIDeviceState.Dead) != 0)
            {
                imageInfo = DeviceImageInfo.Dead;
            }

            // Пропал Радиоканал
            else if ((device.State & UIDeviceState.Radio) != 0)
            {
                imageInfo = DeviceImageInfo.Radio;
            }
            else if (alwaysActive)
            {
                imageInfo = DeviceImageInfo.Active;
            }

            // Активен
            else
            {
                imageInfo = DeviceImageInfo.Active;
            }

            // Список всех активных статусов
            List<DeviceStatus> statuses = device.GetStatuses();
            // Сортируем статусы по опасности для того чтобы первым было присвоен символ, которому соответвует более сильная опасность
            statuses.Sort(deviceStatusSorterByImageAndSeverity);

            bool statusReplaced = false;
            for (int i = 0; i < statuses.Count; i++)
            {
                // Statuses with no image do not change the icon.
                if (statuses[i].StatusImage == 0)
                    continue;

                // A status flag from the Statuses group replaces the whole base state, along with
                // any flags gathered so far. A Critical severity keeps Emergency in place. Because
                // the list is sorted strongest first, only the first status in this group is
                // applied. Other status images are ORed in instead of replacing.
                if ((statuses[i].StatusImage & DeviceImageInfo.Statuses) != 0)
                {
                    if (device.StatusSeverity != SeverityLevel.Critical && !statusReplaced)
                    {
                        imageInfo = statuses[i].StatusImage;
                        statusReplaced = true;
                    }
                }
                else
                {
                    imageInfo |= statuses[i].StatusImage;
                }
            }

            // Объект в тревоге
            if ((device.DeviceState & DeviceState.Emergency) != 0)
            {
                imageInfo |= DeviceImageInfo.HelpRequest;
            }

            // Объект закрыт или статически заблокирован
            if (device.IsKilled)
            {
                imageInfo |= DeviceImageInfo.Killed;
            }
            else if (device.IsLocked)
            {
                imageInfo |= DeviceImageInfo.Locked;

                if ((device.DeviceState & DeviceState.ZoneNotify) != 0)
                {
                    imageInfo |= DeviceImageInfo.HelpRequest;
                }
            }
            // Если объект не закрыт/стат.закрыт, то на него можно что-то наложить
            else if (device.IsNotDisturb)
            {
                imageInfo |= DeviceImageInfo.NotDisturb;
            }

            // The low-battery flag is also raised when the linked slave unit's battery is low.
            if (device.IsBatteryLow || (device.SlaveDevice != null && device.SlaveDevice.IsBatteryLow))
            {
                imageInfo |= DeviceImageInfo.LowBattery;
            }

            if (!device.OptionboardLicensed)
            {
                imageInfo |= DeviceImageInfo.NotLicensed;
            }

            if (device.IsMaster)
            {
                // The switch compares for equality, not flag bits. A combined slave state, or a
                // null SlaveDevice, falls to default and shows the plain Slave overlay.
                switch (device.SlaveDevice?.State)
                {
                    case UIDeviceState.Dead:
                        imageInfo |= DeviceImageInfo.SlaveDead;
                        break;

                    case UIDeviceState.Disabled:
                        imageInfo |= DeviceImageInfo.SlaveNoLink;
                        break;

                    case UIDeviceState.Radio:
                        imageInfo |= DeviceImageInfo.SlaveRadio;
                        break;

                    default:
                        imageInfo |= DeviceImageInfo.Slave;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets device image key.
        /// </summary>
        public static DeviceImageKey GetDeviceKey(Device device, DeviceStateColors deviceStateColors = null)
        {
            DeviceImageInfo imageInfo;
            Guid iconSetGuid;
            CalcDeviceImageInfo(device, out iconSetGuid, out imageInfo);

            // Default state colors apply when none are given. The key is always built for the
            // 32-pixel size.
            DeviceStateColor info = (deviceStateColors ?? DeviceStateColors.GetDefault()).GetDeviceStateColor(imageInfo);

            return GetDeviceKey(iconSetGuid, imageInfo, ImageSize.Images_32, info);
        }

        /// <summary>
        /// GetDeviceKey
        /// </summary>
        /// <param name="guid">Коллекция иконок</param>
        /// <param name="info">Текущее состояние устройства</param>
        /// <param name="size"></param>
        /// <param name="deviceStateColor"></param>
        /// <returns></returns>
        public static DeviceImageKey GetDeviceKey(Guid guid, DeviceImageInfo info, ImageSize size, DeviceStateColor deviceStateColor, bool forTree = false)
        {
            return new DeviceImageKey(size, guid, info, deviceStateColor, forTree);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Any size not listed falls back to the 16-pixel cache. This matches getImageList, so the
        /// dictionary and the ImageList stay paired.
        /// </summary>
        private Dictionary<DeviceImageKey, Image> getImageDictionary(ImageSize size)
        {
            switch (size)
            {
                case ImageSize.Images_16:
                    return m_images16;

                case ImageSize.Images_24:
                    return m_images24;

                case ImageSize.Images_32:
                    return m_images32;

                case ImageSize.Images_48:
                    return m_images48;

                default:
                    return m_images16;
            }
        }

        private string getImageFileName(string key)
        {
            // An empty directory setting would make Path.Combine produce a relative path, so the
            // method throws instead.
            if (string.IsNullOrEmpty(ImagesDirectory))
            {
                throw new Exception("ImagesDirectory has no value");
            }

            string fileName = null;
            // Tries file names key0 through key9. An existing file is deleted so it can be reused;
            // if the delete fails, the next suffix is tried. If all ten are taken and locked, the
            // last name is returned anyway and the later Save may fail on it.
            for (int index = 0; index < 10; ++index)
            {
                fileName = Path.Combine(ImagesDirectory, key);
                fileName = fileName + index.ToString();
                fileName = Path.ChangeExtension(fileName, "ico");

                // Проверяем не существует ли файл
                if (File.Exists(fileName))
                {
                    try
                    {
                        File.Delete(fileName);
                        break;
                    }
                    catch
                    {
                        continue;
                    }
                }
                else
                {
                    break;
                }
            }

            return fileName;
        }

        /// <summary>
        /// Private method to get image index with info
        /// </summary>
        private int getDeviceImageIndex(Device device, ImageSize size, DeviceStateColors deviceStateColors, out DeviceImageKey key, out DeviceImageInfo imageInfo, bool alwaysActive = false)
        {
            Guid iconSetGuid;
            CalcDeviceImageInfo(device, out iconSetGuid, out imageInfo, alwaysActive);

            return calcImageIndex(iconSetGuid, imageInfo, deviceStateColors, size, false, out key);
        }

        /// <summary>
        /// Private method to calc image index by state.
        /// </summary>
        private int calcImageIndex(Guid guid, DeviceImageInfo info, DeviceStateColors deviceStateColors, ImageSize size, bool forTree, out DeviceImageKey key)
        {
            DeviceStateColor stateColor = deviceStateColors.GetDeviceStateColor(info);

            key = GetDeviceKey(guid, info, size, stateColor, forTree);

            return calcImageIndex(key, deviceStateColors);
        }

        /// <summary>
        /// Calc image index by state.
        /// </summary>
        private int calcImageIndex(DeviceImageKey key, DeviceStateColors deviceStateColors)
        {
            ImageList imageList = getImageList(key.Size);

            // Checking for the key and adding the image happen under one lock on the ImageList, so
            // two threads cannot render and add the same key twice. cacheNewImage takes the same
            // lock again inside.
            using (LockManager.Lock(imageList))
            {
                if (!imageList.Images.ContainsKey(key.ToString()))
                {
                    // The key string is the only link between the ImageList entry and its cache
                    // key. The same ToString() value must be used to add the image and to look it
                    // up, or the index comes back as -1.
                    cacheNewImage(imageList, deviceStateColors, key.Size, key.IconSetGuid, key.ToString(), key.ImageInfo, key.ForTree);
                }

                // Returns the index the ImageList holds for this key. While the lock is held the
                // entry was either already present or was just added by cacheNewImage.
                return imageList.Images.IndexOfKey(key.ToString());
            }
        }

        /// <summary>
        /// Gets image list by size.
        /// </summary>
        private ImageList getImageList(ImageSize size)
        {
            // Any size not listed falls back to the 16-pixel list.
            switch (size)
            {
                case ImageSize.Images_16:
                    return Images16;

                case ImageSize.Images_24:
                    return Images24;

                case ImageSize.Images_32:
                    return Images32;

                case ImageSize.Images_48:
                    return Images48;

                default:
                    return Images16;
            }
        }

        /// <summary>
        /// Method cache new image
        /// </summary>
        private void cacheNewImage(ImageList cacheImageList, DeviceStateColors deviceStateColors, ImageSize size, Guid iconSetGuid, string imageKey, DeviceImageInfo imageInfo, bool forTree)
        {
            using (LockManager.Lock(cacheImageList))
            {
                Bitmap bmp = getDeviceImage(deviceStateColors, size, iconSetGuid, imageInfo, forTree);

                int index = 0;
                // Adds the bitmap and reads it back. If the read throws, the bitmap is added again
                // and re-checked, and this repeats until the read succeeds. There is no retry
                // limit, so a bitmap that can never be read keeps this loop running.
                while (true)
                {
                    cacheImageList.Images.Add(bmp, Color.Transparent);
                    index = cacheImageList.Images.Count - 1;

                    try
                    {
                        Image img = cacheImageList.Images[index];
                        break;
                    }
                    catch { }
                }

                // The key name is set on the last index that read back successfully.
                // calcImageIndex later finds the image by this name through IndexOfKey.
                cacheImageList.Images.SetKeyName(index, imageKey);
            }
        }

        /// <summary>
        /// Calc image.
        /// </summary>
        private Bitmap getDeviceImage(DeviceStateColors deviceStateColors, ImageSize size, Guid iconSetGuid, DeviceImageInfo imageInfo, bool forTree)
        {
            // если набор иконок не найден, то берем набор по умолчанию (key - iconSetGuid)
            BaseDeviceIconSet iconSet = m_deviceIconSets.TryGetValue(iconSetGuid, out BaseDeviceIconSet set) ? set : m_defaultIconSet;

            Image objImage = iconSet.GetImage(imageInfo, deviceStateColors, size, forTree);

            // The icon set's image is cloned before drawing, so the set's own image is never used
            // as the drawing source.
            objImage = (Image)objImage.Clone();

            // The new bitmap takes the size of the base image, not a size derived from the
            // ImageSize argument. Masks are drawn unscaled at the origin, so they must already
            // match that size.
            Bitmap img = new Bitmap(objImage.Size.Width, objImage.Size.Height);
            using (Graphics g = Graphics.FromImage(img))
            {
                g.CompositingQuality = CompositingQuality.HighQuality;

                g.DrawImageUnscaled(objImage, 0, 0);

                // Only flags inside DeviceImageInfo.Masks are drawn as corner overlays. The base
                // icon returned by the icon set already reflects the remaining flags.
                DeviceImageInfo info = (imageInfo & DeviceImageInfo.Masks);
                if (info != 0)
                {
                    // Kill картинку выводим только с ней
                    if (info.HasFlag(DeviceImageInfo.Killed))
                    {
                        Image mask = iconSet.GetImage(DeviceImageInfo.Killed, deviceStateColors, size, false);

                        g.DrawImageUnscaled(mask, Point.Empty);
                    }
                    else
                    {
                        SortedImageInfoEnumerator sortedMapObjectStates = new SortedImageInfoEnumerator();

                        //Сортировка состояний
                        foreach (DeviceImageInfo objectState in Enum.GetValues(typeof(DeviceImageInfo)))
                        {
                            // Skips the composite Masks value itself, because its bits overlap
                            // every single mask flag and it would otherwise pass the filter below.
                            if (objectState == DeviceImageInfo.Masks)
                            {
                                continue;
                            }

                            // Keeps only the single enum values that belong to the mask group, so
                            // status and slave flags are never passed to
                            // SortedImageInfoEnumerator.
                            if ((objectState & DeviceImageInfo.Masks) == 0)
                            {
                                continue;
                            }

                            if ((objectState & imageInfo) != 0)
                            {
                                sortedMapObjectStates.Add(objectState);
                            }
                        }

                        foreach (DeviceImageInfo sortedMapObjectState in sortedMapObjectStates)
                        {
                            Image mask = iconSet.GetImage(sortedMapObjectState, deviceStateColors, size, false);
                            g.DrawImageUnscaled(mask, Point.Empty);
                        }
                    }
                }

                // Slave overlays are drawn only when the unit is not killed. A killed icon shows
                // just the Killed mask.
                if (!info.HasFlag(DeviceImageInfo.Killed))
                {
                    DeviceImageInfo master = (imageInfo & DeviceImageInfo.Slaves);
                    if (master != 0)
                    {
                        Image mask = null;
                        // CalcDeviceImageInfo sets exactly one slave flag, but if several are
                        // present this order decides which one wins: Slave, then SlaveRadio, then
                        // SlaveDead, then SlaveNoLink.
                        if (imageInfo.HasFlag(DeviceImageInfo.Slave))
                        {
                            mask = iconSet.GetImage(DeviceImageInfo.Slave, deviceStateColors, size, false);
                        }
                        else if (imageInfo.HasFlag(DeviceImageInfo.SlaveRadio))
                        {
                            mask = iconSet.GetImage(DeviceImageInfo.SlaveRadio, deviceStateColors, size, false);
                        }
                        else if (imageInfo.HasFlag(DeviceImageInfo.SlaveDead))
                        {
                            mask = iconSet.GetImage(DeviceImageInfo.SlaveDead, deviceStateColors, size, false);
                        }
                        else if (imageInfo.HasFlag(DeviceImageInfo.SlaveNoLink))
                        {
                            mask = iconSet.GetImage(DeviceImageInfo.SlaveNoLink, deviceStateColors, size, false);
                        }

                        if (mask != null)
                        {
                            g.DrawImageUnscaled(mask, Point.Empty);
                        }
                    }
                }
            }

            return img;
        }

        /// <summary>
        /// Lambda statement that helps to sort by statusImage and severity
        /// </summary>
        private static int deviceStatusSorterByImageAndSeverity(DeviceStatus status1, DeviceStatus status2)
        {
            // Statuses that replace the main icon come before all others. Within each group, the
            // order is by severity.
            if (status1.ReplaceMainIcon == status2.ReplaceMainIcon) // если оба true или оба false, то сравниваем по важности статуса
            {
                return deviceStatusSorterBySeverity(status1, status2);
            }

            if (status1.ReplaceMainIcon)
            {
                return -1;
            }

            if (status2.ReplaceMainIcon)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Lambda statement that helps to sort by severity
        /// </summary>
        private static int deviceStatusSorterBySeverity(DeviceStatus status1, DeviceStatus status2)
        {
            if (status1.Severity != status2.Severity)
            {
                // Sorts higher severity first. A larger Severity value counts as stronger, so it
                // returns -1 and comes earlier.
                if (status1.Severity <= status2.Severity)  // Потому что Info = 1, а Critical = 3
                {
                    return 1;
                }

                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Сортировка наборов иконок по названию
        /// </summary>
        private int baseDeviceIconSetSorter(BaseDeviceIconSet set1, BaseDeviceIconSet set2)
        {
            // Ordinal comparison sorts captions by character code, not by culture. This keeps the
            // order the same on every locale.
            return string.Compare(set1.Caption, set2.Caption, StringComparison.Ordinal);
        }

        /// <summary>
        /// Collects the mask overlays for one icon into fixed corner slots. Each slot holds one
        /// flag, so when two flags compete for a corner only one of them is drawn. The struct is
        /// filled by value in getDeviceImage and enumerated there, so every Add must happen on that
        /// same local copy.
        /// </summary>
        private struct SortedImageInfoEnumerator : IEnumerable<DeviceImageInfo>
        {
            private DeviceImageInfo BottomRight { get; set; }
            private DeviceImageInfo BottomLeft { get; set; }
            private DeviceImageInfo TopLeft { get; set; }
            private DeviceImageInfo All { get; set; }

            internal void Add(DeviceImageInfo info)
            {
                switch (info)
                {
                    case DeviceImageInfo.Killed:
                    {
                        this.All = info;
                        break;
                    }
                    case DeviceImageInfo.HelpRequest:
                    {
                        this.TopLeft = info;
                        break;
                    }
                    case DeviceImageInfo.Locked:
                    {
                        this.BottomRight = info;
                        break;
                    }
                    case DeviceImageInfo.LowBattery:
                    {
                        this.BottomLeft = info;
                        break;
                    }
                    case DeviceImageInfo.NotLicensed:
                    {
                        // NotLicensed shares the bottom-left corner with LowBattery and only takes
                        // it when the corner is still empty. Whether it wins therefore depends on
                        // the order of Add calls, which follows the enum declaration order.
                        if (this.BottomLeft == 0)
                        {
                            this.BottomLeft = info;
                        }
                        break;
                    }
                    case DeviceImageInfo.NotDisturb:
                    {
                        // NotDisturb shares the bottom-right corner with Locked and only fills an
                        // empty slot. In CalcDeviceImageInfo the two are set in exclusive
                        // branches, so in practice they do not meet.
                        if (this.BottomRight == 0)
                        {
                            this.BottomRight = info;
                        }
                        break;
                    }
                }
            }

            public IEnumerator<DeviceImageInfo> GetEnumerator()
            {
                // Killed suppresses every other corner overlay. This matches getDeviceImage, which
                // draws only the Killed mask when that flag is present.
                if (this.All != 0)
                {
                    yield return this.All;
                }
                else
                {
                    // The yield order fixes the draw order: top-left, then bottom-left, then
                    // bottom-right. A later mask paints over an earlier one wherever they overlap.
                    if (this.TopLeft != 0)
                    {
                        yield return this.TopLeft;
                    }

                    if (this.BottomLeft != 0)
                    {
                        yield return this.BottomLeft;
                    }

                    if (this.BottomRight != 0)
                    {
                        yield return this.BottomRight;
                    }
                }
            }

            /// <summary>
            /// Non-generic enumerator required by IEnumerable; returns the same ordered sequence as
            /// the generic one.
            /// </summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }
        #endregion

    }
}
