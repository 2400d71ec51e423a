/*
 * Describes how one device state is drawn, using an image flag, a custom colour and a switch that
 * turns the custom colour on. It stores itself as child XML elements and compares by value, so two
 * instances with the same flag, switch and ARGB colour are equal and have the same hash.
 */
using CylaVan.Objects.Images;
using BelneLin.Common;
using System;
using System.Drawing;
using System.Xml;

namespace CylaVan.Objects.Devices
{
    public class DeviceStateColor : IEquatable<DeviceStateColor>
    {
        private Color m_customColor = Color.White;
        private DeviceImageInfo m_imageInfo;

        public bool UseCustomColor { get; set; } 

        public Color CustomColor
        {
            get => m_customColor;
            set
            {
                m_customColor = value;
            }
        }

        public DeviceImageInfo ImageInfo
        {
            get => m_imageInfo;
            set
            {
                m_imageInfo = value;
            }
        }

        public void SerializeXml(XmlDocument config, XmlElement mapNode)
        {
            XmlHelper.AppendElement(config, mapNode, nameof(UseCustomColor), UseCustomColor);
            XmlHelper.AppendElement(config, mapNode, nameof(CustomColor), m_customColor.ToArgb());
            // The flags value is narrowed to 32 bits for XML, and DeserializeXml widens it back
            // through long.
            XmlHelper.AppendElement(config, mapNode, nameof(DeviceImageInfo), (int) (long) m_imageInfo);
        }

        public void DeserializeXml(XmlElement element)
        {
            UseCustomColor = XmlHelper.TryGetBoolean(element, nameof(UseCustomColor), false);
            m_customColor = Color.FromArgb(XmlHelper.TryGetInt(element, nameof(CustomColor), Color.White.ToArgb()));
            // Missing elements fall back to false, white and no image flags.
            m_imageInfo = (DeviceImageInfo) (long) XmlHelper.TryGetInt(element, nameof(DeviceImageInfo), 0);
        }

        public bool Equals(DeviceStateColor other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (ReferenceEquals(null, this))
            {
                return false;
            }

            if (ReferenceEquals(null, other))
            {
                return false;
            }

            // An instance of a derived type never equals a base instance, even when the values
            // match.
            if (GetType() != other.GetType())
            {
                return false;
            }

            // Colours are compared by ARGB because Color equality also checks whether a colour is
            // named, so Color.White and Color.FromArgb(255, 255, 255, 255) would otherwise differ.
            return UseCustomColor == other.UseCustomColor && ImageInfo == other.ImageInfo && CustomColor.ToArgb() == other.CustomColor.ToArgb();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DeviceStateColor);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The colour is hashed by its ARGB value, the same value that Equals compares.
                var hashCode = CustomColor.ToArgb();
                // The odd multiplier 397 spreads the combined fields, and unchecked lets the
                // product wrap instead of throwing.
                hashCode = (hashCode * 397) ^ ImageInfo.GetHashCode();
                hashCode = (hashCode * 397) ^ UseCustomColor.GetHashCode();
                return hashCode;
            }
        }
    }
}
