/*
 * Maps devices, map objects, notification kinds and tree states to image paths for the web pages.
 * Device and map object icons are PNG files under images/DeviceIcons/Main/, named from the icon
 * set, size and image type, or from a key supplied by Vault settings. A file is rendered through
 * the image settings and saved to disk only when it does not exist yet, and later calls return the
 * stored file. Notification images are fixed app-root paths picked by a switch. A single shared
 * instance is exposed statically, and file generation needs HttpContext.Current for MapPath.
 */
using System.IO;
using System.Web;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Map;
using CylaVan.Vault.Images;
using BelneLin;
using CylaVan.Objects.Images;

namespace CylaVan.WebConsole.Images.ImageSets
{
    /// <summary>
    /// Набор путей к графическим объектам
    /// </summary>
    public class Images
    {
        /// <summary>
        /// Returns the one instance created by the static field initializer; the public constructor
        /// still allows separate instances.
        /// </summary>
        public static Images Instanse { get { return m_instanse; } }

        private static readonly Images m_instanse = new Images();

        public Images()
        { }

        /// <summary>
        /// The path has no leading "~/" or "/", so Server.MapPath resolves it against the directory
        /// of the current request.
        /// </summary>
        private const string m_defaultIconsPath = "images/DeviceIcons/Main/";

        #region Common

        public string Group
        {
            get { return "images/group.png"; }
        }

        public string TreeOnlineGps
        {
            get { return "images/onlineGps.png"; }
        }

        public string TreeOnline
        {
            get { return "images/online.png"; }
        }

        public string TreeOffline
        {
            get { return "images/offline.png"; }
        }

        public string GetDeviceImage(Device device, ImageSize size)
        {
            return getDeviceImageFilename(device, size);
        }

        /// <summary>
        /// The file name is iconSetIndex_size_imageType; for example, set index 2, size value 1 and
        /// image type 5 give images/DeviceIcons/Main/2_1_5.png.
        /// </summary>
        private string getDeviceImageFilename(Device device, ImageSize size)
        {
            // Сначала определим индекс, чтобы понять, какая будет иконка
            DeviceImageInfo deviceImageTypeValue;

            // This call supplies the image-type part of the file name through its out parameter.
            var index = Settings.Images.GetDeviceImageIndex(device, new DeviceStateColors(), size, out deviceImageTypeValue);
            var sets = Settings.Images.GetRawIconSets();
            var iconSetGuid = device.IconSetGuid;

            // A device with an empty IconSetGuid falls back to the default icon set.
            if (iconSetGuid == System.Guid.Empty)
            {
                iconSetGuid = Settings.Images.DefaultIconSetGuid;
            }

            // Потом формируем имя файла с этой иконкой
            var iconSetIndex = sets[iconSetGuid].Index;
            var iconFileName = iconSetIndex.ToString() + "_" + (int)size + "_" + (int)deviceImageTypeValue;

            string iconPath = m_defaultIconsPath + iconFileName + ".png";

            // Теперь если такого файла нет, то выполняем запись
            string fileServerPath = HttpContext.Current.Server.MapPath(iconPath);

            // A file is rendered only for a name not yet on disk; once it exists it is returned as
            // it is.
            if (!File.Exists(fileServerPath))
            {
                // The image is rendered with a fresh DeviceStateColors, the same input that was
                // used to choose the name.
                var img = Settings.Images.GetDeviceImage(device, new DeviceStateColors(), size, out deviceImageTypeValue);
                img.Save(fileServerPath);
            }

            return iconPath;
        }

        public string GetMapObjectImage(MapObjectPolygon mapObject, ImageSize size)
        {
            // The key combines image type, size and icon set Guid, so objects from different icon
            // sets get separate files.
            var iconFileName = CylaVan.Vault.Settings.Images.GetMapObjectImageKey(mapObject.ImageType, size, mapObject.IconSetGuid);
            string iconPath = m_defaultIconsPath + iconFileName + ".png";
            string fileServerPath = HttpContext.Current.Server.MapPath(iconPath);

            if (!File.Exists(fileServerPath))
            {
                var img = CylaVan.Vault.Settings.Images.GetMapObjectImage(mapObject, size);
                img.Save(fileServerPath);
            }

            return iconPath;
        }

        /// <summary>
        /// Unlike device icons, these are fixed app-root "~/" paths. A Call is refined by
        /// notifyType, and an unlisted call type falls back to call.png. NotifyClass.All and any
        /// unlisted class get allmail.png.
        /// </summary>
        public string GetNotifyImage(NotifyClass notifyClass, bool isOut, NotifyTypes notifyType)
        {
            switch (notifyClass)
            {
                case NotifyClass.TextMessage:
                    // For text messages and events, isOut selects the outgoing or incoming variant
                    // of the icon.
                    return isOut ? "~/images/_2text_out.png" : "~/images/_2text_in.png";
                case NotifyClass.Event:
                    return isOut ? "~/images/_2telemetria_out.png" : "~/images/_2telemetria_in.png";
                case NotifyClass.Register:
                    return "~/images/register.png";
                case NotifyClass.Call:
                    switch (notifyType)
                    {
                        case NotifyTypes.CallDirect:
                            return "~/images/call_decline.png";
                        case NotifyTypes.CallIntercom:
                            return "~/images/call_intercom.png";
                        case NotifyTypes.CallSIP:
                            return "~/images/call_sip.png";
                        default:
                            return "~/images/call.png";
                    }
                case NotifyClass.Security:
                    return "~/images/system.png";
                case NotifyClass.System:
                    return "~/images/User.ico";
                case NotifyClass.All:
                default:
                    return "~/images/allmail.png";
            }
        }
        #endregion
    }
}
