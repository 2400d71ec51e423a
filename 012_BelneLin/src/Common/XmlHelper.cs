using System;
using System.Globalization;
using System.Xml;
using GALVETIX.Time;

namespace BelneLin.Common
{
    /// <summary>
    /// XML reading and writing helpers. Values are written in the invariant culture (enums as
    /// their number, byte arrays as Base64). TryGetAttribute* read attributes, TryGet* read the
    /// text of a child element; a missing or unreadable value gives the default.
    /// </summary>
    public static class XmlHelper
    {
        public const string C_ROOT = "Configuration";

        public static string ToXmlString(object value)
        {
            switch (value)
            {
                case null: return string.Empty;
                case string s: return s;
                case Enum e: return Convert.ToInt64(e, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                case DateTime d: return XmlConvert.ToString(d, XmlDateTimeSerializationMode.RoundtripKind);
                case DateTimeEx x: return XmlConvert.ToString(x.UtcDateTime, XmlDateTimeSerializationMode.RoundtripKind);
                case TimeSpan t: return t.ToString("c", CultureInfo.InvariantCulture);
                case byte[] b: return Convert.ToBase64String(b);
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        public static XmlElement MarkingXmlDocument(this XmlDocument document, string rootName = C_ROOT)
        {
            document.RemoveAll();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
            return (XmlElement)document.AppendChild(document.CreateElement(rootName));
        }

        public static XmlAttribute AppendAttribute(this XmlDocument document, XmlNode node, string name, object value)
        {
            XmlAttribute attribute = (document ?? node.OwnerDocument).CreateAttribute(name);
            attribute.Value = ToXmlString(value);
            node.Attributes.SetNamedItem(attribute);
            return attribute;
        }

        public static XmlAttribute AppendAttribute(this XmlNode node, XmlDocument document, string name, object value)
        {
            return AppendAttribute(document, node, name, value);
        }

        public static XmlAttribute AppendAttribute(this XmlNode node, string name, object value)
        {
            return AppendAttribute(node.OwnerDocument, node, name, value);
        }

        public static XmlElement AppendElement(this XmlDocument document, XmlNode node, string name)
        {
            return (XmlElement)node.AppendChild((document ?? node.OwnerDocument).CreateElement(name));
        }

        public static XmlElement AppendElement(this XmlDocument document, XmlNode node, string name, object value)
        {
            XmlElement element = AppendElement(document, node, name);
            element.InnerText = ToXmlString(value);
            return element;
        }

        public static bool AttributeExists(this XmlNode node, string name)
        {
            return node?.Attributes?[name] != null;
        }

        public static string GetAttributeValue(this XmlNode node, string name, string defaultValue = null)
        {
            XmlAttribute attribute = node?.Attributes?[name];
            return attribute != null ? attribute.Value : defaultValue;
        }

        public static string GetElementValue(this XmlNode node, string name)
        {
            return node?[name]?.InnerText;
        }

        public static XmlNodeList SelectNodes(XmlNode node, string name)
        {
            return node.SelectNodes(name);
        }

        #region attributes

        public static int TryGetAttributeInt(this XmlNode node, string name, int defaultValue = 0)
        {
            return int.TryParse(GetAttributeValue(node, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        }

        public static long TryGetAttributeInt64(this XmlNode node, string name, long defaultValue = 0)
        {
            return long.TryParse(GetAttributeValue(node, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : defaultValue;
        }

        public static uint TryGetAttributeUInt(this XmlNode node, string name, uint defaultValue = 0)
        {
            return uint.TryParse(GetAttributeValue(node, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out uint v) ? v : defaultValue;
        }

        public static double TryGetAttributeDouble(this XmlNode node, string name, double defaultValue = 0)
        {
            return double.TryParse(GetAttributeValue(node, name), NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : defaultValue;
        }

        public static bool TryGetAttributeBoolean(this XmlNode node, string name, bool defaultValue = false)
        {
            return parseBool(GetAttributeValue(node, name), out bool v) ? v : defaultValue;
        }

        public static Guid TryGetAttributeGuid(this XmlNode node, string name, Guid defaultValue = default(Guid))
        {
            return Guid.TryParse(GetAttributeValue(node, name), out Guid v) ? v : defaultValue;
        }

        public static T TryGetAttributeEnum<T>(this XmlNode node, string name, T defaultValue) where T : struct
        {
            return Enum.TryParse(GetAttributeValue(node, name), true, out T v) ? v : defaultValue;
        }

        #endregion

        #region elements

        public static bool TryGetString(this XmlNode node, string name, out string value, string defaultValue)
        {
            XmlElement element = node?[name];
            value = element != null ? element.InnerText : defaultValue;
            return element != null;
        }

        public static string TryGetString(this XmlNode node, string name, string defaultValue)
        {
            TryGetString(node, name, out string value, defaultValue);
            return value;
        }

        public static bool TryGetInt(this XmlNode node, string name, out int value, int defaultValue)
        {
            bool ok = int.TryParse(GetElementValue(node, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            if (!ok) value = defaultValue;
            return ok;
        }

        public static int TryGetInt(this XmlNode node, string name, int defaultValue)
        {
            TryGetInt(node, name, out int value, defaultValue);
            return value;
        }

        public static short TryGetShort(this XmlNode node, string name, short defaultValue)
        {
            return short.TryParse(GetElementValue(node, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out short v) ? v : defaultValue;
        }

        public static bool TryGetByte(this XmlNode node, string name, out byte value, byte defaultValue)
        {
            bool ok = byte.TryParse(GetElementValue(node, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            if (!ok) value = defaultValue;
            return ok;
        }

        public static float TryGetFloat(this XmlNode node, string name, float defaultValue)
        {
            return float.TryParse(GetElementValue(node, name), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        }

        public static bool TryGetBoolean(this XmlNode node, string name, out bool value, bool defaultValue)
        {
            bool ok = parseBool(GetElementValue(node, name), out value);
            if (!ok) value = defaultValue;
            return ok;
        }

        public static bool TryGetBoolean(this XmlNode node, string name, bool defaultValue)
        {
            TryGetBoolean(node, name, out bool value, defaultValue);
            return value;
        }

        public static Guid TryGetGuid(this XmlNode node, string name, Guid defaultValue)
        {
            return Guid.TryParse(GetElementValue(node, name), out Guid v) ? v : defaultValue;
        }

        public static bool TryGetTimeSpan(this XmlNode node, string name, out TimeSpan value, TimeSpan defaultValue)
        {
            bool ok = TimeSpan.TryParse(GetElementValue(node, name), CultureInfo.InvariantCulture, out value);
            if (!ok) value = defaultValue;
            return ok;
        }

        public static bool TryGetDateTime(this XmlNode node, string name, out DateTime value, DateTime defaultValue)
        {
            string text = GetElementValue(node, name);
            value = defaultValue;
            if (string.IsNullOrEmpty(text)) return false;
            try
            {
                value = XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
                return true;
            }
            catch (FormatException)
            {
                bool ok = DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value);
                if (!ok) value = defaultValue;
                return ok;
            }
        }

        public static bool TryGetDateTime(this XmlNode node, string name, out DateTimeEx value, DateTimeEx defaultValue)
        {
            bool ok = TryGetDateTime(node, name, out DateTime time, DateTime.MinValue);
            value = ok ? new DateTimeEx(time.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(time, DateTimeKind.Utc) : time) : defaultValue;
            return ok;
        }

        #endregion

        public static string SaveObjectToXmlString(ISerializableXml value, string rootName = C_ROOT)
        {
            XmlDocument document = new XmlDocument();
            value.Serialize(MarkingXmlDocument(document, rootName));
            return document.OuterXml;
        }

        public static void LoadObjectFromXmlString(ISerializableXml value, string xml)
        {
            if (string.IsNullOrWhiteSpace(xml)) return;
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            value.Deserialize(document.DocumentElement);
        }

        private static bool parseBool(string text, out bool value)
        {
            if (bool.TryParse(text, out value)) return true;
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number)) return false;
            value = number != 0;
            return true;
        }
    }
}
