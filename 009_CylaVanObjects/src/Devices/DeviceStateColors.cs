/*
 * Holds the appearance of five device states, Disabled, Online, OnlineGps, OnlineBeacon and Alarm,
 * each starting with its own image flag and no custom colour. GetDeviceStateColor picks one of
 * them from a set of image flags. SerializeXml and DeserializeXml store them as child elements
 * named after the properties, and IsDefault tells whether they still match their starting values.
 * GetDefault hands out one shared read-only instance.
 */
using CylaVan.Objects.Images;
using BelneLin.Common;
using System;
using System.Linq;
using System.Xml;

namespace CylaVan.Objects.Devices
{
    public class DeviceStateColors
    {
        /// <summary>
        /// Created on the first call to GetDefault and then returned to every caller; its setters
        /// ignore assignments.
        /// </summary>
        private static readonly Lazy<DeviceStateColorsReadOnly> m_default = new Lazy<DeviceStateColorsReadOnly>(() => new DeviceStateColorsReadOnly());

        /// <summary>
        /// Each entry starts with the image flag that IsDefault expects for it.
        /// </summary>
        private DeviceStateColor m_disabled = new DeviceStateColor {ImageInfo = DeviceImageInfo.MainDisabled};

        private DeviceStateColor m_online = new DeviceStateColor {ImageInfo = DeviceImageInfo.MainActive};

        private DeviceStateColor m_onlineGps = new DeviceStateColor {ImageInfo = DeviceImageInfo.MainGps};

        private DeviceStateColor m_onlineBeacon = new DeviceStateColor {ImageInfo = DeviceImageInfo.MainBeacon};

        private DeviceStateColor m_alarm = new DeviceStateColor {ImageInfo = DeviceImageInfo.MainAlarm};

        /// <summary>
        /// Virtual so that the read-only subclass can turn the setter into a no-op.
        /// </summary>
        public virtual DeviceStateColor Disabled
        {
            get => m_disabled;
            set { m_disabled = value; }
        }

        public virtual DeviceStateColor Online
        {
            get => m_online;
            set { m_online = value; }
        }

        public virtual DeviceStateColor OnlineGps
        {
            get => m_onlineGps;
            set { m_onlineGps = value; }
        }

        public virtual DeviceStateColor OnlineBeacon
        {
            get => m_onlineBeacon;
            set { m_onlineBeacon = value; }
        }

        public virtual DeviceStateColor Alarm
        {
            get => m_alarm;
            set { m_alarm = value; }
        }

        public DeviceStateColor GetDeviceStateColor(DeviceImageInfo imgInfo)
        {
            // Flags are tested in a fixed order and the first match wins, so flags holding both
            // MainGps and MainAlarm return the OnlineGps entry; when none of the five is set, the
            // result is null.
            if (imgInfo.HasFlag(DeviceImageInfo.MainDisabled)) return m_disabled;
            if (imgInfo.HasFlag(DeviceImageInfo.MainActive)) return m_online;
            if (imgInfo.HasFlag(DeviceImageInfo.MainGps)) return m_onlineGps;
            if (imgInfo.HasFlag(DeviceImageInfo.MainBeacon)) return m_onlineBeacon;
            if (imgInfo.HasFlag(DeviceImageInfo.MainAlarm)) return m_alarm;
            return null;
        }

        public virtual void SerializeXml(XmlDocument config, XmlElement mapNode)
        {
            // The element names come from the property names, which DeserializeXml matches
            // exactly.
            var disabledNode = config.CreateElement(nameof(Disabled));
            m_disabled.SerializeXml(config, disabledNode);
            mapNode.AppendChild(disabledNode);

            var normalNode = config.CreateElement(nameof(Online));
            m_online.SerializeXml(config, normalNode);
            mapNode.AppendChild(normalNode);

            var gpsNode = config.CreateElement(nameof(OnlineGps));
            m_onlineGps.SerializeXml(config, gpsNode);
            mapNode.AppendChild(gpsNode);

            var beaconNode = config.CreateElement(nameof(OnlineBeacon));
            m_onlineBeacon.SerializeXml(config, beaconNode);
            mapNode.AppendChild(beaconNode);

            var alarmNode = config.CreateElement(nameof(Alarm));
            m_alarm.SerializeXml(config, alarmNode);
            mapNode.AppendChild(alarmNode);
        }

        public virtual void DeserializeXml(XmlElement element)
        {
            // Children update the existing entries in place; unknown names are skipped, and a
            // missing child leaves its entry unchanged.
            foreach (var childElement in element.ChildNodes.Cast<XmlElement>())
            {
                if (childElement.Name == nameof(Disabled))
                {
                    m_disabled.DeserializeXml(childElement);
                }
                else if (childElement.Name == nameof(Online))
                {
                    m_online.DeserializeXml(childElement);
                }
                else if (childElement.Name == nameof(OnlineGps))
                {
                    m_onlineGps.DeserializeXml(childElement);
                }
                else if (childElement.Name == nameof(OnlineBeacon))
                {
                    m_onlineBeacon.DeserializeXml(childElement);
                }
                else if (childElement.Name == nameof(Alarm))
                {
                    m_alarm.DeserializeXml(childElement);
                }
            }
        }

        public static DeviceStateColors GetDefault()
        {
            // Returns the same read-only instance every time; assigning its properties has no
            // effect.
            return m_default.Value;
        }

        public bool IsDefault()
        {
            // CustomColor is not checked, so an entry whose colour changed but whose
            // UseCustomColor is false still counts as default.
            return !m_disabled.UseCustomColor && m_disabled.ImageInfo == DeviceImageInfo.MainDisabled
                && !m_online.UseCustomColor && m_online.ImageInfo == DeviceImageInfo.MainActive
                && !m_onlineGps.UseCustomColor &&  m_onlineGps.ImageInfo == DeviceImageInfo.MainGps
                && !m_onlineBeacon.UseCustomColor &&  m_onlineBeacon.ImageInfo == DeviceImageInfo.MainBeacon
                && !m_alarm.UseCustomColor &&  m_alarm.ImageInfo == DeviceImageInfo.MainAlarm;
        }
    }
}
