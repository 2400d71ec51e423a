/*
 * Keeps the program's stock icon lists in one WinForms user control and maps domain values such as
 * message classes, severities, GPS state and beacon flags to images or indices in those lists. The
 * designer method loads each list from the resource file and names its entries by position, and
 * the hard-coded indices returned below depend on that order. Two helpers created in the
 * constructor own the device and map-object icon sets, and most device and map methods forward to
 * them. Beacon icons are built on first request: a string key made from size and flags is looked
 * up in the device list of that size, and on a miss a base picture is chosen, overlays are drawn,
 * and the result is added under the key. The BMP export methods write a copy of a cached image to
 * a new temp file and return its path.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using CylaVan.Objects;
using GALVETIX.Lock;
using CylaVan.Objects.Beacons;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Images;
using CylaVan.Objects.Map;
using CylaVan.Objects.Messages;
using CylaVan.Vault.Images.Sets;
using CylaVan.Vault.Properties;
using BelneLin.Common;

#endregion

namespace CylaVan.Vault.Images
{
    /// <summary>
    /// Nothing here is usable until InitializeComponent has run, because every list field is null
    /// before that. The constructor calls it first.
    /// </summary>
    public class ImageContainer : UserControl
    {
        /// <summary>
        /// Fill colour for the 24-bit bitmaps written by saveAsBitmap. Those bitmaps have no alpha
        /// channel, so transparent source pixels and the extra border row and column take this
        /// near-white value.
        /// </summary>
        public static readonly Color C_TRANSPARENT = Color.FromArgb(254, 255, 255);

        /// <summary>
        /// Flag characters in beacon cache keys: m_1 marks a set flag and m_0 a clear one.
        /// </summary>
        private const char m_1 = '1';
        private const char m_0 = '0';
        /// <summary>
        /// One cache key shared by every unregistered beacon, whatever its other flags. Each size
        /// has its own cache list, so each list holds at most one such entry.
        /// </summary>
        private const string m_beaconUnregistered = "BEACON_UNREG";
        /// <summary>
        /// Format passed to Bitmap.Save in saveAsBitmap. The written file also gets a .bmp
        /// extension.
        /// </summary>
        private static ImageFormat m_bmpFormat = new ImageFormat(new Guid("b96b3cab-0728-11d3-9d7b-0000f81ef32e"));

        /// <summary>
        /// Helper that owns the device icon sets and produces device images, keys, indices, paths
        /// and average colours. The device methods below forward to it.
        /// </summary>
        private DeviceImages m_deviceImages;
        /// <summary>
        /// Helper with the same role for map-object icon sets.
        /// </summary>
        private ObjectImages m_objectImages;

        /// <summary>
        /// Owner of every ImageList and of the ImageCollection created in InitializeComponent.
        /// Disposing it in Dispose releases all of them together.
        /// </summary>
        private IContainer components;
        private ImageList m_images48;
        private ImageList m_mapObjectImagesLarge;
        private ImageList m_messageImagesSmall;
        private ImageList m_severityImagesSmall;
        private ImageList m_changeStatusImagesSmall;
        private ImageList m_protocolImagesLarge;
        private ImageList m_images32;
        private ImageList m_images16;
        private ImageList m_images24;
        private ImageList m_fransonMapImages;
        private ImageList m_imagesGps;
        private ImageList m_images12;
        private ImageList m_gridButtons;
        private ImageList m_imagesTreeListCheckboxes;
        private ImageList m_beaconImages48;
        private ImageList m_beaconImages16;
        private ImageList m_beaconImages24;
        private ImageList m_beaconImages32;
        /// <summary>
        /// DevExpress ImageCollection rather than an ImageList. InitializeComponent sets it up
        /// between BeginInit and EndInit.
        /// </summary>
        private ImageCollection m_customFields;
        private ImageList m_escalationAlarmImages;

        #region Constructors

        /// <summary>
        /// The helpers start without custom icon sets. They get them only when InitDeviceImages or
        /// InitMapObjectImages is called.
        /// </summary>
        public ImageContainer()
        {
            InitializeComponent();
            m_deviceImages = new DeviceImages();
            m_objectImages = new ObjectImages();
        }

        #endregion

        #region MapObject Image

        public ImageList MapObjectsImagesLarge
        {
            get { return m_mapObjectImagesLarge; }
        }

        #endregion

        #region Messages

        #region ImageList

        public ImageList MessageImagesSmall
        {
            get { return m_messageImagesSmall; }
        }

        #endregion

        #region ImageIndex

        /// <summary>
        /// Returns an index into MessageImagesSmall. Text and Call choose by direction: incoming
        /// text gives 2, outgoing 3, incoming call 5, outgoing 6. System picks a room icon by type
        /// and otherwise gives 8. AC gives 7, the telemetry icon, for ArmingState and
        /// NetworkConnectionState, and 9 for any other type. A class with no case, such as
        /// Register, gives 0.
        /// </summary>
        public int GetMessageImageIndexSmall(NotifyClass notifyClass, bool isOut, NotifyTypes notifyType)
        {
            // В списке сообщений выводим картинку другую в зависимости от типа события,
            // принадлежащего переданному классу.
            switch (notifyClass)
            {
                case NotifyClass.Text:
                    return !isOut ? 2 : 3;
                case NotifyClass.Call:
                    return !isOut ? 5 : 6;
                case NotifyClass.Telemetria:
                    return 7;
                case NotifyClass.System:
                    switch (notifyType)
                    {
                        case NotifyTypes.VoiceRoomAdd:
                            return 13;
                        case NotifyTypes.VoiceRoomDeactivated:
                            return 10;
                        case NotifyTypes.VoiceRoomActivated:
                            return 12;
                        case NotifyTypes.VideoRoomAdd:
                            return 18;
                        case NotifyTypes.VoiceRoomUpdated:
                            return 15;
                        case NotifyTypes.VoiceRoomDelete:
                            return 14;
                        default:
                            return 8;
                    }
                case NotifyClass.AC:
                    if (notifyType == NotifyTypes.ArmingState || notifyType == NotifyTypes.NetworkConnectionState)
                        return 7;
                    return 9;
                case NotifyClass.EntranceIntercomAccessAC:
                    return 9;
                case NotifyClass.EntranceSentinelAccessAC:
                    return 11;
            }
            return 0;
        }

        /// <summary>
        /// Variant that ignores direction, so Text and Call get the generic 1 and 4 instead of the
        /// in/out pair. AC has no case here and returns 0, unlike the three-argument overload,
        /// which gives 7 or 9.
        /// </summary>
        public int GetMessageImageIndexSmall(NotifyClass notifyClass)
        {
            switch (notifyClass)
            {
                case NotifyClass.Text:
                    return 1;
                case NotifyClass.Call:
                    return 4;
                case NotifyClass.Telemetria:
                    return 7;
                case NotifyClass.System:
                    return 8;
                case NotifyClass.EntranceIntercomAccessAC:
                    return 9;
                case NotifyClass.EntranceSentinelAccessAC:
                    return 11;
            }
            return 0;
        }

        /// <summary>
        /// Reads class, direction and type from the message, so a null message throws before any
        /// lookup.
        /// </summary>
        public int GetMessageImageIndexSmall(NotifyMessage message)
        {
            return GetMessageImageIndexSmall(message.NotifyClass, message.IsOut, message.NotifyType);
        }

        #endregion

        #endregion

        #region Protocols

        #region ImageList

        /// <summary>
        /// Alias for ProtocolImagesLarge, so large message icons and large protocol icons come from
        /// one list.
        /// </summary>
        public ImageList MessageImagesLarge
        {
            get { return ProtocolImagesLarge; }
        }

        /// <summary>
        /// Goes through the two-argument overload so that AC arming and network events get the
        /// telemetry icon here as well.
        /// </summary>
        public int GetMessageImageIndexLarge(NotifyMessage message)
        {
            return GetProtocolImageIndexLarge(message.NotifyClass, message.NotifyType);
        }

        public ImageList ProtocolImagesLarge
        {
            get { return m_protocolImagesLarge; }
        }

        /// <summary>
        /// Index into ProtocolImagesLarge. AC and EntranceIntercomAccessAC share 5, and any class
        /// without a case also falls back to 5 rather than 0.
        /// </summary>
        public int GetProtocolImageIndexLarge(NotifyClass notifyClass)
        {
            switch (notifyClass)
            {
                case NotifyClass.Text:
                    return 0;
                case NotifyClass.Call:
                    return 1;
                case NotifyClass.Telemetria:
                    return 2;
                case NotifyClass.AC:
                    return 5;
                case NotifyClass.Register:
                    return 3;
                case NotifyClass.System:
                    return 4;
                case NotifyClass.EntranceIntercomAccessAC:
                    return 5;
                case NotifyClass.EntranceSentinelAccessAC:
                    return 8;
            }

            return 5;
        }

        /// <summary>
        /// Remaps AC events of type ArmingState or NetworkConnectionState to the Telemetria icon.
        /// For example, (AC, ArmingState) gives 2 instead of 5. Every other pair is decided by the
        /// class alone.
        /// </summary>
        public int GetProtocolImageIndexLarge(NotifyClass notifyClass, NotifyTypes notifyType)
        {
            if (notifyClass == NotifyClass.AC && (notifyType == NotifyTypes.ArmingState || notifyType == NotifyTypes.NetworkConnectionState))
                return GetProtocolImageIndexLarge(NotifyClass.Telemetria);
            return GetProtocolImageIndexLarge(notifyClass);
        }

        #endregion

        #region ImageIndex

        /// <summary>
        /// Returns the same list as MessageImagesSmall, so small protocol and message indices
        /// address one shared list.
        /// </summary>
        public ImageList ProtocolImagesSmall
        {
            get { return m_messageImagesSmall; }
        }

        /// <summary>
        /// Unlike the message variants, this maps AC to 16 and CTech to 17. Register and any class
        /// without a case give 0.
        /// </summary>
        public int GetProtocolImageIndexSmall(NotifyClass notifyClass)
        {
            switch (notifyClass)
            {
                case NotifyClass.Text:
                    return 1;
                case NotifyClass.Call:
                    return 4;
                case NotifyClass.Telemetria:
                    return 7;
                case NotifyClass.Register:
                    return 0;
                case NotifyClass.System:
                    return 8;
                case NotifyClass.EntranceIntercomAccessAC:
                    return 9;
                case NotifyClass.EntranceSentinelAccessAC:
                    return 11;
                case NotifyClass.AC:
                    return 16;
                case NotifyClass.CTech:
                    return 17;
            }

            return 0;
        }

        #endregion

        #endregion

        #region Severity

        public ImageList SeverityImagesSmall
        {
            get { return m_severityImagesSmall; }
        }

        /// <summary>
        /// Critical gives 0, Urgent 1 and Normal 2. Any other level falls back to 0, the same icon
        /// as Critical.
        /// </summary>
        public int GetSeverityImageIndexSmall(SeverityLevel severity)
        {
            switch (severity)
            {
                case SeverityLevel.Critical:
                    {
                        return 0;
                    }
                case SeverityLevel.Urgent:
                    {
                        return 1;
                    }
                case SeverityLevel.Normal:
                    {
                        return 2;
                    }
            }
            return 0;
        }

        #endregion

        #region ChangeStatus

        public ImageList ChangeStatusImagesSmall
        {
            get { return m_changeStatusImagesSmall; }
        }

        /// <summary>
        /// Insert gives 0 and Remove gives 1. Any other action returns -1, which is not a valid
        /// position in the list.
        /// </summary>
        public int GetChangeStatusImageIndexSmall(NotifyChangeStatusMessage message)
        {
            switch (message.Action)
            {
                case NotifyChangeStatusAction.Insert:
                    {
                        return 0;
                    }
                case NotifyChangeStatusAction.Remove:
                    {
                        return 1;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }

        #endregion

        #region DevicesImages

        public ImageList DeviceImages48
        {
            get { return m_images48; }
        }

        public ImageList DeviceImages32
        {
            get { return m_images32; }
        }

        public ImageList DeviceImages24
        {
            get { return m_images24; }
        }

        public ImageList DeviceImages16
        {
            get { return m_images16; }
        }

        public ImageList CommonImages12
        {
            get { return m_images12; }
        }

        public ImageList TreeListCheckboxes
        {
            get { return m_imagesTreeListCheckboxes; }
        }

        #region IconSet

        /// <summary>
        /// Wraps each custom image in a CustomDeviceIconSet, builds the whole list, then hands it
        /// to the device helper in one call. A null sequence throws in Select before the helper is
        /// touched.
        /// </summary>
        public void InitDeviceImages(IEnumerable<CustomImage> customImages)
        {
            var iconSets = customImages.Select(c => new CustomDeviceIconSet(c)).ToList();
            m_deviceImages.InitIconSets(iconSets);
        }

        /// <summary>
        /// Passes straight through to the device helper's default icon set id in both directions.
        /// </summary>
        public Guid DefaultIconSetGuid
        {
            get { return m_deviceImages.DefaultIconSetGuid; }
            set { m_deviceImages.DefaultIconSetGuid = value; }
        }

        public List<BaseDeviceIconSet> GetIconSets()
        {
            return m_deviceImages.IconSets;
        }

        public ConcurrentDictionary<Guid, BaseDeviceIconSet> GetRawIconSets()
        {
            return m_deviceImages.RawIconSets;
        }

        #endregion

        #region Device Images

        public DeviceImageKey GetDeviceImageKey(Device device, DeviceStateColors deviceStateColors, ImageSize size)
        {
            return m_deviceImages.GetDeviceImageKey(device, deviceStateColors, size);
        }

        /// <summary>
        /// Calls the static CalcDeviceImageInfo on the DeviceImages type, not a method of the
        /// m_deviceImages instance.
        /// </summary>
        public void CalcDeviceImageInfo(Device device, out Guid iconSetGuid, out DeviceImageInfo imageInfo)
        {
            DeviceImages.CalcDeviceImageInfo(device, out iconSetGuid, out imageInfo);
        }

        /// <summary>
        /// Runs the same calculation but returns only the image info and drops the icon set id.
        /// </summary>
        public DeviceImageInfo CalcDeviceImageInfo(Device device)
        {
            Guid iconSetGuid;
            DeviceImageInfo imageInfo;
            DeviceImages.CalcDeviceImageInfo(device, out iconSetGuid, out imageInfo);
            return imageInfo;
        }

        /// <summary>
        /// The helper also produces image info and a key as out values. Both are discarded here and
        /// only the index is returned.
        /// </summary>
        public int GetDeviceImageIndex(Device device, DeviceStateColors deviceStateColors, ImageSize size)
        {
            DeviceImageInfo imageInfo;
            DeviceImageKey imageKey;
            return m_deviceImages.GetDeviceImageIndex(device, deviceStateColors, size, out imageInfo, out imageKey);
        }

        /// <summary>
        /// Uses DeviceImageInfo.ActiveAlwaysDefault as the image info, so the index depends only on
        /// the given set, colours and size, not on any device.
        /// </summary>
        public int GetDeviceImageIndex(BaseDeviceIconSet set, DeviceStateColors deviceStateColors, ImageSize size)
        {
            return m_deviceImages.GetDeviceImageIndex(set, DeviceImageInfo.ActiveAlwaysDefault, deviceStateColors, size);
        }

        public int GetTreeDeviceImageIndex(Device device, DeviceStateColors deviceStateColors, ImageSize size)
        {
            return m_deviceImages.GetTreeDeviceImageIndex(device, deviceStateColors, size);
        }

        public int GetTreeDefaultDeviceImageIndex(DeviceImageInfo info, DeviceStateColors deviceStateColors, ImageSize size)
        {
            return m_deviceImages.GetTreeDefaultDeviceImageIndex(info, deviceStateColors, size);
        }

        public Image GetDeviceImage(DeviceImageKey key)
        {
            return m_deviceImages.GetDeviceImage(key);
        }

        /// <summary>
        /// Forwards alwaysActive to the helper and discards the image info it produces.
        /// </summary>
        public Image GetDeviceImage(Device device, DeviceStateColors deviceStateColors, ImageSize size, bool alwaysActive = false)
        {
            DeviceImageInfo imageInfo;
            return m_deviceImages.GetDeviceImage(device, deviceStateColors, size, out imageInfo, alwaysActive);
        }

        public Image GetDeviceImage(Device device, DeviceStateColors deviceStateColors, ImageSize size, out DeviceImageInfo imageInfo)
        {
            return m_deviceImages.GetDeviceImage(device, deviceStateColors, size, out imageInfo);
        }

        public Image GetDeviceImage(BaseDeviceIconSet iconSet, DeviceStateColors deviceStateColors, DeviceImageInfo info, ImageSize size)
        {
            return m_deviceImages.GetDeviceImage(iconSet, info, deviceStateColors, size);
        }

        public Image GetDeviceImage(Guid iconSetGuid, DeviceStateColors deviceStateColors, DeviceImageInfo info, ImageSize size)
        {
            return m_deviceImages.GetDeviceImage(iconSetGuid, info, deviceStateColors, size);
        }

        public Image GetDefaultDeviceImage(DeviceImageInfo info, DeviceStateColors deviceStateColors, ImageSize size)
        {
            return m_deviceImages.GetDefaultDeviceImage(info, deviceStateColors, size);
        }

        /// <summary>
        /// Forwards to the helper's GetDeviceImagePath with the same arguments.
        /// </summary>
        public string GetDeviceImagePathWithAlpha(Device device, DeviceStateColors deviceStateColors, ImageSize size)
        {
            return m_deviceImages.GetDeviceImagePath(device, deviceStateColors, size);
        }

        public int GetDefaultDeviceImageIndex(DeviceImageInfo info, DeviceStateColors deviceStateColors, ImageSize size)
        {
            return m_deviceImages.GetDefaultDeviceImageIndex(info, deviceStateColors, size);
        }

        public Color GetAverageImageColor(Device device, DeviceStateColors deviceStateColors, ImageSize size)
        {
            return m_deviceImages.GetAverageImageColor(device, deviceStateColors, size);
        }

        /// <summary>
        /// Returns null when the key is not found. Otherwise it passes a clone to saveAsBitmap,
        /// because that method disposes its argument and the helper's own image must survive.
        /// </summary>
        public string GetDeviceImagePathBmp(string imageKey)
        {
            var img = m_deviceImages.GetDeviceImageByKey(imageKey);
            if (img != null)
            {
                img = (Image)img.Clone();
                return saveAsBitmap(img);
            }

            return null;
        }

        #endregion

        #region MapObject Images

        /// <summary>
        /// Map-object counterpart of InitDeviceImages: each custom image becomes a
        /// CustomObjectsIconSet before the list goes to the object helper.
        /// </summary>
        public void InitMapObjectImages(IEnumerable<CustomImage> customImages)
        {
            var iconSets = customImages.Select(c => new CustomObjectsIconSet(c)).ToList();
            m_objectImages.InitIconSets(iconSets);
        }

        public object GetMapObjectImagePathWithTransparency(MapObjectPolygon mapObject, ImageSize imageSize)
        {
            return m_objectImages.GetObjectImagePath(mapObject, imageSize);
        }

        /// <summary>
        /// Map-object counterpart of GetDeviceImagePathBmp: null for an unknown key, otherwise a
        /// clone is written to a temp .bmp file and its path returned.
        /// </summary>
        public string GetMapObjectImagePathBmp(string imageKey)
        {
            var img = m_objectImages.GetObjectImageByKey(imageKey);
            if (img != null)
            {
                img = (Image)img.Clone();
                return saveAsBitmap(img);
            }

            return null;
        }

        /// <summary>
        /// Passes the map object's own IconSetGuid, so a null mapObject throws here before the
        /// helper is reached.
        /// </summary>
        public Image GetMapObjectImage(MapObjectPolygon mapObject, ImageSize imageSize)
        {
            return m_objectImages.GetObjectImage(mapObject, imageSize, mapObject.IconSetGuid);
        }

        public Image GetMapObjectImage(MapObjectImageKey key)
        {
            return m_objectImages.GetObjectImage(key);
        }

        public MapObjectImageKey GetMapObjectKey(MapObjectPolygon mapObject, ImageSize imageSize)
        {
            return m_objectImages.GetObjectKey(mapObject, imageSize);
        }

        public int GetMapObjectImageIndex(MapObjectPolygon mapObject, ImageSize imageSize)
        {
            return m_objectImages.GetObjectImageIndex(mapObject, imageSize);
        }

        #endregion

        #endregion

        #region GPS

        public ImageList ImagesGPS
        {
            get { return m_imagesGps; }
        }

        /// <summary>
        /// An inactive device, or one without GPS, gets index 6 without its state being read.
        /// Otherwise the state decides the index.
        /// </summary>
        public int GetGPSImageIndex(Device device)
        {
            return device.IsActive && device.HasGPS ? GetGPSImageIndex(device.DeviceState) : 6;
        }

        /// <summary>
        /// Without GPSValid the result is 6. With it, GPSDRValid or MovementSensorOn gives 7, and
        /// neither gives 8. For example, GPSValid with MovementSensorOn gives 7, and GPSValid alone
        /// gives 8. Each test compares the masked value with the whole flag, so every bit of a flag
        /// must be set.
        /// </summary>
        public int GetGPSImageIndex(DeviceState state)
        {
            if ((state & DeviceState.GPSValid) != DeviceState.GPSValid)
            {
                return 6;
            }
            return ((state & DeviceState.GPSDRValid) == DeviceState.GPSDRValid ||
                    (state & DeviceState.MovementSensorOn) == DeviceState.MovementSensorOn)
                ? 7 : 8;
        }

        /// <summary>
        /// Indexes ImagesGPS directly with the computed index, either 6, 7 or 8.
        /// </summary>
        public Image GetGPSImage(Device device)
        {
            return m_imagesGps.Images[GetGPSImageIndex(device)];
        }

        public Image GetGPSImage(DeviceState state)
        {
            return m_imagesGps.Images[GetGPSImageIndex(state)];
        }

        #endregion

        #region CustomFields

        public ImageCollection CustomFields
        {
            get { return m_customFields; }
        }

        #endregion

        #region Beacons

        public ImageList Beacons16
        {
            get { return m_beaconImages16; }
        }

        public ImageList Beacons24
        {
            get { return m_beaconImages24; }
        }

        public ImageList Beacons32
        {
            get { return m_beaconImages32; }
        }

        public ImageList Beacons48
        {
            get { return m_beaconImages48; }
        }

        /// <summary>
        /// Public wrapper. A null device list is treated as a beacon with no devices, but a null
        /// beacon throws inside calcBeaconImageIndex.
        /// </summary>
        public int GetBeaconImageIndex(Beacon beacon, ImageSize size, IEnumerable<Device> devicesInBeacon)
        {
            return calcBeaconImageIndex(beacon, size, devicesInBeacon);
        }

        /// <summary>
        /// Builds the cache key from the integer value of the size and four flags. For example, a
        /// registered beacon in alarm, with no devices, available and with a good battery gives
        /// "beacon_&lt;size&gt;_1_0_1_0". An unregistered beacon always uses the shared key,
        /// whatever its flags. The returned index refers to the device list of that size, not to a
        /// beacon list.
        /// </summary>
        public int GetBeaconImageIndex(bool registered, bool isAlarm, bool containsDevices, bool available, ImageSize size, bool batteryLow)
        {
            var key = registered
                ? $"beacon_{(int)size}_{(isAlarm ? m_1 : m_0)}_{(containsDevices ? m_1 : m_0)}_{(available ? m_1 : m_0)}_{(batteryLow ? m_1 : m_0)}"
                : m_beaconUnregistered;

            // The cache is the device image list of the same size. Composed beacon icons are
            // appended after the images loaded by the designer.
            ImageList cacheImageList = GetImageList(size);
            // Locks the cache list so the check and the add happen together for every caller that
            // locks through LockManager. Without this, two callers could both miss and add the
            // same key twice.
            using (LockManager.Lock(cacheImageList))
            {
                // Builds the image only on the first request for a key. Later calls just look up
                // its index.
                if (!cacheImageList.Images.ContainsKey(key))
                {
                    ImageList beaconIconSet;
                    // The source set matches the requested size. For an unlisted size the 32-pixel
                    // beacon set is read, while GetImageList caches into the 16-pixel device list.
                    switch (size)
                    {
                        case ImageSize.Images_16:
                            beaconIconSet = m_beaconImages16;
                            break;
                        case ImageSize.Images_24:
                            beaconIconSet = m_beaconImages24;
                            break;
                        case ImageSize.Images_32:
                            beaconIconSet = m_beaconImages32;
                            break;
                        case ImageSize.Images_48:
                            beaconIconSet = m_beaconImages48;
                            break;
                        default:
                            beaconIconSet = m_beaconImages32;
                            break;
                    }

                    // Picks the base picture by priority. Unregistered uses slot 3, alarm slot 2,
                    // containing devices slot 0, and anything else slot 1. An unregistered beacon
                    // in alarm therefore still gets slot 3.
                    Image image;
                    if (!registered)
                        image = beaconIconSet.Images[3];
                    else if (isAlarm)
                        image = beaconIconSet.Images[2];
                    else if (containsDevices)
                        image = beaconIconSet.Images[0];
                    else
                        image = beaconIconSet.Images[1];

                    // Draws the availability and battery overlays on the chosen picture and stores
                    // it under the key.
                    cacheNewBeaconImage(cacheImageList, size, image, available, batteryLow, key);
                }

                // Returns the position of the entry stored under the key, whether it was just
                // added or already cached.
                return cacheImageList.Images.IndexOfKey(key);
            }
        }

        /// <summary>
        /// Rejects a null device list, unlike GetBeaconImageIndex. Both arguments are checked
        /// before any work or caching is done.
        /// </summary>
        public Image GetBeaconImage(Beacon beacon, ImageSize size, IEnumerable<Device> devicesInBeacon)
        {
            if (devicesInBeacon == null)
                throw new ArgumentNullException(nameof(devicesInBeacon));
            if (beacon == null)
                throw new ArgumentNullException(nameof(beacon));

            int index = GetBeaconImageIndex(beacon, size, devicesInBeacon);
            // Reads from the same size list that GetBeaconImageIndex cached into, so the index is
            // valid there.
            return GetImageList(size).Images[index];
        }

        /// <summary>
        /// A beacon is in alarm when any device's StatusSeverity is greater than Urgent. It counts
        /// as available when it does not monitor availability or when Available is On. Only
        /// BatteryLevelLow counts as a low battery. The device sequence may be enumerated twice,
        /// once for each Any call.
        /// </summary>
        private int calcBeaconImageIndex(Beacon beacon, ImageSize size, IEnumerable<Device> devicesInBeacon)
        {
            bool isAlarm = devicesInBeacon != null && devicesInBeacon.Any(device => device.StatusSeverity > SeverityLevel.Urgent);
            bool containsDevices = devicesInBeacon != null && devicesInBeacon.Any();
            bool available = !beacon.MonitorAvailability || beacon.Available == State3.On;
            bool batteryLow = beacon.BatteryLevel == BatteryLevel.BatteryLevelLow;
            bool registered = beacon.IsRegistered;

            return GetBeaconImageIndex(registered, isAlarm, containsDevices, available, size, batteryLow);
        }

        /// <summary>
        /// Draws directly on beaconImage, adds it to the cache list and names the new entry. Both
        /// overlays are drawn over the full image rectangle.
        /// </summary>
        private void cacheNewBeaconImage(ImageList cacheImageList, ImageSize size, Image beaconImage, bool available, bool batteryLow, string key)
        {
            // Locks the same list again, on the same object the caller already locked.
            using (LockManager.Lock(cacheImageList))
            {
                // An unavailable beacon gets the red delete mark of the matching size. For an
                // unlisted size no mark is drawn.
                if (!available)
                {
                    using (var gr = Graphics.FromImage(beaconImage))
                    {
                        switch (size)
                        {
                            case ImageSize.Images_16:
                                gr.DrawImage(ImagesRes.DeleteRed16, new Rectangle(0, 0, 16, 16));
                                break;
                            case ImageSize.Images_24:
                                gr.DrawImage(ImagesRes.DeleteRed24, new Rectangle(0, 0, 24, 24));
                                break;
                            case ImageSize.Images_32:
                                gr.DrawImage(ImagesRes.DeleteRed32, new Rectangle(0, 0, 32, 32));
                                break;
                            case ImageSize.Images_48:
                                gr.DrawImage(ImagesRes.DeleteRed48, new Rectangle(0, 0, 48, 48));
                                break;
                        }
                    }
                }

                // A low battery adds slot 3 of the status list of the matching size. It is drawn
                // after the delete mark, so when both apply it lies on top.
                if (batteryLow)
                {
                    using (var gr = Graphics.FromImage(beaconImage))
                    {
                        switch (size)
                        {
                            case ImageSize.Images_16:
                                gr.DrawImage(DeviceImagesContainer.Status16.Images[3], new Rectangle(0, 0, 16, 16));
                                break;
                            case ImageSize.Images_24:
                                gr.DrawImage(DeviceImagesContainer.Status24.Images[3], new Rectangle(0, 0, 24, 24));
                                break;
                            case ImageSize.Images_32:
                                gr.DrawImage(DeviceImagesContainer.Status32.Images[3], new Rectangle(0, 0, 32, 32));
                                break;
                            case ImageSize.Images_48:
                                gr.DrawImage(DeviceImagesContainer.Status48.Images[3], new Rectangle(0, 0, 48, 48));
                                break;
                        }
                    }
                }

                // Adds the image and reads back the last entry. If the read throws, the empty
                // catch swallows it and the image is added again, so the loop ends only after a
                // read succeeds.
                var imageIndex = 0;
                while (true)
                {
                    cacheImageList.Images.Add(beaconImage);
                    imageIndex = cacheImageList.Images.Count - 1;
                    try
                    {
                        beaconImage = cacheImageList.Images[imageIndex];
                        break;
                    }
                    catch { }
                }

                // Names the new entry with the key so ContainsKey and IndexOfKey find it on later
                // calls.
                cacheImageList.Images.SetKeyName(imageIndex, key);
            }
        }

        /// <summary>
        /// Maps a size to the device image list used as the beacon cache. Any unlisted size falls
        /// back to the 16-pixel list.
        /// </summary>
        private ImageList GetImageList(ImageSize size)
        {
            switch (size)
            {
                case ImageSize.Images_16:
                    return DeviceImages16;
                case ImageSize.Images_24:
                    return DeviceImages24;
                case ImageSize.Images_32:
                    return DeviceImages32;
                case ImageSize.Images_48:
                    return DeviceImages48;
                default:
                    return DeviceImages16;
            }
        }

        #endregion

        #region alarm escalation

        public ImageList EscalationAlarm16
        {
            get { return m_escalationAlarmImages; }
        }

        #endregion

        #region Controls

        /// <summary>
        /// Casts the enum value straight to an index, so the enum's values must follow the order of
        /// the entries in m_gridButtons.
        /// </summary>
        public Image GetGridButtonsImage(GridButtonsImages button)
        {
            return m_gridButtons.Images[(int)button];
        }

        /// <summary>
        /// Returns images from the resource class. Any unlisted size gets the 16-pixel call image.
        /// </summary>
        public Image GetCallImage(ImageSize size)
        {
            switch (size)
            {
                case ImageSize.Images_16:
                    return ImagesRes.call16;
                case ImageSize.Images_24:
                    return ImagesRes.call24;
                case ImageSize.Images_32:
                    return ImagesRes.call32;
                case ImageSize.Images_48:
                    return ImagesRes.call48;
                default:
                    return ImagesRes.call16;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Draws the image unscaled at the origin onto a 24-bit bitmap one pixel wider and taller,
        /// cleared first with C_TRANSPARENT, so the extra row, the extra column and any transparent
        /// pixels end up in that colour. Returns the path of the new temp file and leaves the file
        /// on disk.
        /// </summary>
        private string saveAsBitmap(Image image)
        {
            // Create the bitmap to save as .bmp file.
            var bitmap = new Bitmap(image.Width + 1, image.Height + 1, PixelFormat.Format24bppRgb);
            using (var gr = Graphics.FromImage(bitmap))
            {
                gr.Clear(C_TRANSPARENT);
                gr.CompositingQuality = CompositingQuality.HighQuality;
                gr.SmoothingMode = SmoothingMode.HighQuality;
                gr.DrawImageUnscaled(image, new Point(0, 0));
            }

            // ChangeExtension replaces the random name's own extension, so the file name ends in
            // .bmp.
            string filePath = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), ".bmp");
            bitmap.Save(filePath, m_bmpFormat);
            bitmap.Dispose();
            // Disposes the argument as well as the bitmap, so callers must pass a copy of any
            // image they still need.
            image.Dispose();

            return filePath;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposing components releases every image list and the ImageCollection it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Restores each list from its serialized ImageStream resource and assigns key names by
        /// position. The hard-coded indices in this class rely on this order, and beacon entries
        /// added at runtime come after these. BeginInit and EndInit bracket the ImageCollection
        /// setup, and SuspendLayout and ResumeLayout bracket the control property changes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new WinFormsResourceManager(typeof(ImageContainer));
            m_images48 = new ImageList(components);
            m_mapObjectImagesLarge = new ImageList(components);
            m_messageImagesSmall = new ImageList(components);
            m_severityImagesSmall = new ImageList(components);
            m_changeStatusImagesSmall = new ImageList(components);
            m_protocolImagesLarge = new ImageList(components);
            m_images32 = new ImageList(components);
            m_images16 = new ImageList(components);
            m_images24 = new ImageList(components);
            m_fransonMapImages = new ImageList(components);
            m_imagesGps = new ImageList(components);
            m_images12 = new ImageList(components);
            m_gridButtons = new ImageList(components);
            m_imagesTreeListCheckboxes = new ImageList(components);
            m_beaconImages48 = new ImageList(components);
            m_beaconImages16 = new ImageList(components);
            m_beaconImages24 = new ImageList(components);
            m_beaconImages32 = new ImageList(components);
            m_customFields = new ImageCollection(components);
            m_escalationAlarmImages = new ImageList(components);
            ((ISupportInitialize)m_customFields).BeginInit();
            SuspendLayout();
            // 
            // m_images48
            // 
            m_images48.ImageStream = (ImageListStreamer)resources.GetObject("m_images48.ImageStream");
            m_images48.TransparentColor = Color.Transparent;
            m_images48.Images.SetKeyName(0, "green.gif");
            m_images48.Images.SetKeyName(1, "blue.gif");
            m_images48.Images.SetKeyName(2, "grey.gif");
            m_images48.Images.SetKeyName(3, "red.gif");
            m_images48.Images.SetKeyName(4, "beacon48.png");
            m_images48.Images.SetKeyName(5, "beacon48_blue.png");
            m_images48.Images.SetKeyName(6, "beacon48_red.png");
            m_images48.Images.SetKeyName(7, "beacon48_yell.png");
            m_images48.Images.SetKeyName(8, "mic_active_48.png");
            m_images48.Images.SetKeyName(9, "speaker_active_48.png");
            m_images48.Images.SetKeyName(10, "operator48.png");
            m_images48.Images.SetKeyName(11, "Dialup48.png");
            m_images48.Images.SetKeyName(12, "MasterRadio48.png");
            // 
            // m_mapObjectImagesLarge
            // 
            m_mapObjectImagesLarge.ImageStream = (ImageListStreamer)resources.GetObject("m_mapObjectImagesLarge.ImageStream");
            m_mapObjectImagesLarge.TransparentColor = Color.Transparent;
            m_mapObjectImagesLarge.Images.SetKeyName(0, "house32.png");
            m_mapObjectImagesLarge.Images.SetKeyName(1, "emmergency32.png");
            m_mapObjectImagesLarge.Images.SetKeyName(2, "firepost32.png");
            m_mapObjectImagesLarge.Images.SetKeyName(3, "flag32.png");
            m_mapObjectImagesLarge.Images.SetKeyName(4, "police32.png");
            m_mapObjectImagesLarge.Images.SetKeyName(5, "warn_32.png");
            // 
            // m_messageImagesSmall
            // 
            m_messageImagesSmall.ImageStream = (ImageListStreamer)resources.GetObject("m_messageImagesSmall.ImageStream");
            m_messageImagesSmall.TransparentColor = Color.Teal;
            m_messageImagesSmall.Images.SetKeyName(0, "allmail.png");
            m_messageImagesSmall.Images.SetKeyName(1, "text.png");
            m_messageImagesSmall.Images.SetKeyName(2, "_2text_in.png");
            m_messageImagesSmall.Images.SetKeyName(3, "_2text_out.png");
            m_messageImagesSmall.Images.SetKeyName(4, "telemetria.png");
            m_messageImagesSmall.Images.SetKeyName(5, "telemetria_in.png");
            m_messageImagesSmall.Images.SetKeyName(6, "_2telemetria_out.png");
            m_messageImagesSmall.Images.SetKeyName(7, "register.png");
            m_messageImagesSmall.Images.SetKeyName(8, "blue_16.png");
            m_messageImagesSmall.Images.SetKeyName(9, "options.ico");
            m_messageImagesSmall.Images.SetKeyName(10, "violet_16.png");
            m_messageImagesSmall.Images.SetKeyName(11, "User.ico");
            m_messageImagesSmall.Images.SetKeyName(12, "call_sip.png");
            m_messageImagesSmall.Images.SetKeyName(13, "call_decline.png");
            m_messageImagesSmall.Images.SetKeyName(14, "BroadcastCall.png");
            m_messageImagesSmall.Images.SetKeyName(15, "private_call.png");
            m_messageImagesSmall.Images.SetKeyName(16, "dispatcher.png");
            m_messageImagesSmall.Images.SetKeyName(17, "radio.png");
            m_messageImagesSmall.Images.SetKeyName(18, "VideoCall.png");
            // 
            // m_severityImagesSmall
            // 
            m_severityImagesSmall.ImageStream = (ImageListStreamer)resources.GetObject("m_severityImagesSmall.ImageStream");
            m_severityImagesSmall.TransparentColor = Color.Teal;
            m_severityImagesSmall.Images.SetKeyName(0, "alarm.png");
            m_severityImagesSmall.Images.SetKeyName(1, "Mapping_Required.ico");
            m_severityImagesSmall.Images.SetKeyName(2, "inform.png");
            m_severityImagesSmall.Images.SetKeyName(3, "empty.png");
            m_severityImagesSmall.Images.SetKeyName(4, "DeployResults_Message_ScriptError.ico");
            m_severityImagesSmall.Images.SetKeyName(5, "ImpactMessageType_Warning.ico");
            m_severityImagesSmall.Images.SetKeyName(6, "ImpactMessageType_Information.ico");
            // 
            // m_changeStatusImagesSmall
            // 
            m_changeStatusImagesSmall.ImageStream = (ImageListStreamer)resources.GetObject("m_changeStatusImagesSmall.ImageStream");
            m_changeStatusImagesSmall.TransparentColor = Color.Teal;
            m_changeStatusImagesSmall.Images.SetKeyName(0, "RowInsert.bmp");
            m_changeStatusImagesSmall.Images.SetKeyName(1, "RowDelete.bmp");
            // 
            // m_protocolImagesLarge
            // 
            m_protocolImagesLarge.ImageStream = (ImageListStreamer)resources.GetObject("m_protocolImagesLarge.ImageStream");
            m_protocolImagesLarge.TransparentColor = Color.Transparent;
            m_protocolImagesLarge.Images.SetKeyName(0, "mail32.png");
            m_protocolImagesLarge.Images.SetKeyName(1, "telemetria.png");
            m_protocolImagesLarge.Images.SetKeyName(2, "register.png");
            m_protocolImagesLarge.Images.SetKeyName(3, "gps32.bmp");
            m_protocolImagesLarge.Images.SetKeyName(4, "blue_32.png");
            m_protocolImagesLarge.Images.SetKeyName(5, "opt.ico");
            m_protocolImagesLarge.Images.SetKeyName(6, "violet_32.png");
            m_protocolImagesLarge.Images.SetKeyName(7, "phone32.png");
            m_protocolImagesLarge.Images.SetKeyName(8, "User32.ico");
            // 
            // m_images32
            // 
            m_images32.ImageStream = (ImageListStreamer)resources.GetObject("m_images32.ImageStream");
            m_images32.TransparentColor = Color.Transparent;
            m_images32.Images.SetKeyName(0, "green32.png");
            m_images32.Images.SetKeyName(1, "blue_32.bmp");
            m_images32.Images.SetKeyName(2, "grey32.png");
            m_images32.Images.SetKeyName(3, "red32.png");
            m_images32.Images.SetKeyName(4, "violet.png");
            m_images32.Images.SetKeyName(5, "yellow.png");
            m_images32.Images.SetKeyName(6, "black.png");
            m_images32.Images.SetKeyName(7, "AlarmTone32.png");
            m_images32.Images.SetKeyName(8, "mic_active.png");
            m_images32.Images.SetKeyName(9, "speaker_active.png");
            m_images32.Images.SetKeyName(10, "operator24.png");
            m_images32.Images.SetKeyName(11, "Dialup32.png");
            m_images32.Images.SetKeyName(12, "MasterRadio.png");
            m_images32.Images.SetKeyName(13, "operator32.png");
            m_images32.Images.SetKeyName(14, "radio32.png");
            m_images32.Images.SetKeyName(15, "radio_group32.png");
            // 
            // m_images16
            // 
            m_images16.ImageStream = (ImageListStreamer)resources.GetObject("m_images16.ImageStream");
            m_images16.TransparentColor = Color.Transparent;
            m_images16.Images.SetKeyName(0, "folder1.png");
            m_images16.Images.SetKeyName(1, "open.ico");
            m_images16.Images.SetKeyName(2, "alert.png");
            m_images16.Images.SetKeyName(3, "green16.ico");
            m_images16.Images.SetKeyName(4, "blue_16.png");
            m_images16.Images.SetKeyName(5, "grey16.ico");
            m_images16.Images.SetKeyName(6, "res.ico");
            m_images16.Images.SetKeyName(7, "user.ico");
            m_images16.Images.SetKeyName(8, "racia_16.png");
            m_images16.Images.SetKeyName(9, "online_operator_16.png");
            m_images16.Images.SetKeyName(10, "operator_16.png");
            m_images16.Images.SetKeyName(11, "microphon.bmp");
            m_images16.Images.SetKeyName(12, "violet16_32.ico");
            m_images16.Images.SetKeyName(13, "yellow16_32.ico");
            m_images16.Images.SetKeyName(14, "black16_32.ico");
            m_images16.Images.SetKeyName(15, "Lock16.ico");
            m_images16.Images.SetKeyName(16, "Tasks.png");
            m_images16.Images.SetKeyName(17, "group.png");
            m_images16.Images.SetKeyName(18, "one16x16.png");
            m_images16.Images.SetKeyName(19, "mailgroup.png");
            m_images16.Images.SetKeyName(20, "Clock.ico");
            m_images16.Images.SetKeyName(21, "Server.ico");
            m_images16.Images.SetKeyName(22, "Polygon.ico");
            m_images16.Images.SetKeyName(23, "Database16.ico");
            m_images16.Images.SetKeyName(24, "empty16.png");
            m_images16.Images.SetKeyName(25, "telemetria.png");
            m_images16.Images.SetKeyName(26, "CrossPatch.ico");
            m_images16.Images.SetKeyName(27, "racia.ico");
            m_images16.Images.SetKeyName(28, "Statistics.ico");
            m_images16.Images.SetKeyName(29, "worker.png");
            m_images16.Images.SetKeyName(30, "beacon16_yell.png");
            m_images16.Images.SetKeyName(31, "beacon16_blue.png");
            m_images16.Images.SetKeyName(32, "beacon16_red.png");
            m_images16.Images.SetKeyName(33, "beacon16_gray.png");
            m_images16.Images.SetKeyName(34, "radio_groups2.png");
            m_images16.Images.SetKeyName(35, "telemetriaGroup.png");
            m_images16.Images.SetKeyName(36, "telefon.ico");
            m_images16.Images.SetKeyName(37, "beacon16.png");
            m_images16.Images.SetKeyName(38, "path.png");
            m_images16.Images.SetKeyName(39, "TemplateMakerIcon.png");
            m_images16.Images.SetKeyName(40, "utils2.png");
            m_images16.Images.SetKeyName(41, "mobile.png");
            m_images16.Images.SetKeyName(42, "radio_groups1.ico");
            m_images16.Images.SetKeyName(43, "license.png");
            m_images16.Images.SetKeyName(44, "Indoor_active.png");
            m_images16.Images.SetKeyName(45, "EventManagement.png");
            m_images16.Images.SetKeyName(46, "port.png");
            m_images16.Images.SetKeyName(47, "sms_goup.png");
            m_images16.Images.SetKeyName(48, "logic_group2_16.png");
            m_images16.Images.SetKeyName(49, "selectAll.png");
            m_images16.Images.SetKeyName(50, "mic_active_16.png");
            m_images16.Images.SetKeyName(51, "speaker_active_16.png");
            m_images16.Images.SetKeyName(52, "swift_event.png");
            m_images16.Images.SetKeyName(53, "Computer.png");
            m_images16.Images.SetKeyName(54, "delete.ico");
            m_images16.Images.SetKeyName(55, "modbus.png");
            m_images16.Images.SetKeyName(56, "PointServed.png");
            m_images16.Images.SetKeyName(57, "PointNotServed.png");
            m_images16.Images.SetKeyName(58, "alarm1.png");
            m_images16.Images.SetKeyName(59, "call.png");
            m_images16.Images.SetKeyName(60, "Camera1.png");
            m_images16.Images.SetKeyName(61, "modbus_con.png");
            m_images16.Images.SetKeyName(62, "customFields.png");
            m_images16.Images.SetKeyName(63, "radio_list.ico");
            m_images16.Images.SetKeyName(64, "public_announcement16.png");
            m_images16.Images.SetKeyName(65, "Circle.png");
            m_images16.Images.SetKeyName(66, "Iskratel.png");
            m_images16.Images.SetKeyName(67, "operator.png");
            m_images16.Images.SetKeyName(68, "priority.png");
            m_images16.Images.SetKeyName(69, "keys.png");
            m_images16.Images.SetKeyName(70, "Find.png");
            m_images16.Images.SetKeyName(71, "dispatchers.png");
            m_images16.Images.SetKeyName(72, "new.png");
            m_images16.Images.SetKeyName(73, "ai16.png");
            m_images16.Images.SetKeyName(74, "mcp_16.png");
            // 
            // m_images24
            // 
            m_images24.ImageStream = (ImageListStreamer)resources.GetObject("m_images24.ImageStream");
            m_images24.TransparentColor = Color.Transparent;
            m_images24.Images.SetKeyName(0, "group_2.png");
            m_images24.Images.SetKeyName(1, "green.png");
            m_images24.Images.SetKeyName(2, "blue.png");
            m_images24.Images.SetKeyName(3, "grey.png");
            m_images24.Images.SetKeyName(4, "baseyell.png");
            m_images24.Images.SetKeyName(5, "dispatcher3.png");
            m_images24.Images.SetKeyName(6, "dispatchers_24.png");
            m_images24.Images.SetKeyName(7, "logic_group2_2.png");
            m_images24.Images.SetKeyName(8, "mic_active_24.png");
            m_images24.Images.SetKeyName(9, "speaker_active_24.png");
            m_images24.Images.SetKeyName(10, "operator_muted24.png");
            m_images24.Images.SetKeyName(11, "rfid2.png");
            m_images24.Images.SetKeyName(12, "operator_inactive24.png");
            m_images24.Images.SetKeyName(13, "operator_muted_inactive24.png");
            m_images24.Images.SetKeyName(14, "AlarmTone24.png");
            // 
            // m_fransonMapImages
            // 
            m_fransonMapImages.ImageStream = (ImageListStreamer)resources.GetObject("m_fransonMapImages.ImageStream");
            m_fransonMapImages.TransparentColor = Color.Transparent;
            m_fransonMapImages.Images.SetKeyName(0, "house.bmp");
            m_fransonMapImages.Images.SetKeyName(1, "point.bmp");
            // 
            // m_imagesGps
            // 
            m_imagesGps.ImageStream = (ImageListStreamer)resources.GetObject("m_imagesGps.ImageStream");
            m_imagesGps.TransparentColor = Color.Transparent;
            m_imagesGps.Images.SetKeyName(0, "gray_unchecked.png");
            m_imagesGps.Images.SetKeyName(1, "gray_checked.png");
            m_imagesGps.Images.SetKeyName(2, "red_unchecked.png");
            m_imagesGps.Images.SetKeyName(3, "red_checked.png");
            m_imagesGps.Images.SetKeyName(4, "green_unchecked.png");
            m_imagesGps.Images.SetKeyName(5, "green_checked.png");
            m_imagesGps.Images.SetKeyName(6, "gray.png");
            m_imagesGps.Images.SetKeyName(7, "green.png");
            m_imagesGps.Images.SetKeyName(8, "red.png");
            // 
            // m_images12
            // 
            m_images12.ImageStream = (ImageListStreamer)resources.GetObject("m_images12.ImageStream");
            m_images12.TransparentColor = Color.Transparent;
            m_images12.Images.SetKeyName(0, "0.png");
            // 
            // m_gridButtons
            // 
            m_gridButtons.ImageStream = (ImageListStreamer)resources.GetObject("m_gridButtons.ImageStream");
            m_gridButtons.TransparentColor = Color.Transparent;
            m_gridButtons.Images.SetKeyName(0, "group.ico");
            m_gridButtons.Images.SetKeyName(1, "filter.png");
            m_gridButtons.Images.SetKeyName(2, "default_set.png");
            // 
            // m_imagesTreeListCheckboxes
            // 
            m_imagesTreeListCheckboxes.ImageStream = (ImageListStreamer)resources.GetObject("m_imagesTreeListCheckboxes.ImageStream");
            m_imagesTreeListCheckboxes.TransparentColor = Color.Transparent;
            m_imagesTreeListCheckboxes.Images.SetKeyName(0, "cheked.png");
            m_imagesTreeListCheckboxes.Images.SetKeyName(1, "emty.png");
            m_imagesTreeListCheckboxes.Images.SetKeyName(2, "dis.png");
            m_imagesTreeListCheckboxes.Images.SetKeyName(3, "checked.png");
            m_imagesTreeListCheckboxes.Images.SetKeyName(4, "unchecked.png");
            m_imagesTreeListCheckboxes.Images.SetKeyName(5, "indetermine.png");
            // 
            // m_beaconImages48
            // 
            m_beaconImages48.ImageStream = (ImageListStreamer)resources.GetObject("m_beaconImages48.ImageStream");
            m_beaconImages48.TransparentColor = Color.Transparent;
            m_beaconImages48.Images.SetKeyName(0, "beacon48_yell.png");
            m_beaconImages48.Images.SetKeyName(1, "beacon48_blue.png");
            m_beaconImages48.Images.SetKeyName(2, "beacon48_red.png");
            m_beaconImages48.Images.SetKeyName(3, "beacon48_gray.png");
            m_beaconImages48.Images.SetKeyName(4, "beacon48.png");
            // 
            // m_beaconImages16
            // 
            m_beaconImages16.ImageStream = (ImageListStreamer)resources.GetObject("m_beaconImages16.ImageStream");
            m_beaconImages16.TransparentColor = Color.Transparent;
            m_beaconImages16.Images.SetKeyName(0, "beacon16_yell.png");
            m_beaconImages16.Images.SetKeyName(1, "beacon16_blue.png");
            m_beaconImages16.Images.SetKeyName(2, "beacon16_red.png");
            m_beaconImages16.Images.SetKeyName(3, "beacon16_gray.png");
            m_beaconImages16.Images.SetKeyName(4, "beacon16.png");
            // 
            // m_beaconImages24
            // 
            m_beaconImages24.ImageStream = (ImageListStreamer)resources.GetObject("m_beaconImages24.ImageStream");
            m_beaconImages24.TransparentColor = Color.Transparent;
            m_beaconImages24.Images.SetKeyName(0, "beacon24_yell.png");
            m_beaconImages24.Images.SetKeyName(1, "beacon24_blue.png");
            m_beaconImages24.Images.SetKeyName(2, "beacon24_red.png");
            m_beaconImages24.Images.SetKeyName(3, "beacon24_gray.png");
            m_beaconImages24.Images.SetKeyName(4, "beacon24.png");
            // 
            // m_beaconImages32
            // 
            m_beaconImages32.ImageStream = (ImageListStreamer)resources.GetObject("m_beaconImages32.ImageStream");
            m_beaconImages32.TransparentColor = Color.Transparent;
            m_beaconImages32.Images.SetKeyName(0, "beacon32_yell.png");
            m_beaconImages32.Images.SetKeyName(1, "beacon32_blue.png");
            m_beaconImages32.Images.SetKeyName(2, "beacon32_red.png");
            m_beaconImages32.Images.SetKeyName(3, "beacon32_gray.png");
            m_beaconImages32.Images.SetKeyName(4, "beacon32.png");
            // 
            // m_customFields
            // 
            m_customFields.ImageStream = (ImageCollectionStreamer)resources.GetObject("m_customFields.ImageStream");
            m_customFields.Images.SetKeyName(0, "text.png");
            m_customFields.Images.SetKeyName(1, "phone.png");
            m_customFields.Images.SetKeyName(2, "email.png");
            m_customFields.Images.SetKeyName(3, "barcode.png");
            // 
            // m_escalationAlarmImages
            // 
            m_escalationAlarmImages.ImageStream = (ImageListStreamer)resources.GetObject("m_escalationAlarmImages.ImageStream");
            m_escalationAlarmImages.TransparentColor = Color.Transparent;
            m_escalationAlarmImages.Images.SetKeyName(0, "text.png");
            m_escalationAlarmImages.Images.SetKeyName(1, "voice.png");
            m_escalationAlarmImages.Images.SetKeyName(2, "mail.png");
            m_escalationAlarmImages.Images.SetKeyName(3, "telemetry.png");
            m_escalationAlarmImages.Images.SetKeyName(4, "waiting.png");
            m_escalationAlarmImages.Images.SetKeyName(5, "sms.png");
            m_escalationAlarmImages.Images.SetKeyName(6, "OptionBoard.png");
            // 
            // ImageContainer
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ImageContainer";
            Size = new Size(150, 22);
            ((ISupportInitialize)m_customFields).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
