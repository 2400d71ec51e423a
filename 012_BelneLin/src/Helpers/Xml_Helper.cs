using System;
using System.Globalization;
using System.Xml;
using BelneLin.Common;

namespace BelneLin.Helpers
{
    /// <summary>
    /// Settings kept as child elements: the element name is the setting, its text the value
    /// (written as XmlHelper writes values). A missing or unreadable value gives the default.
    /// </summary>
    public static class Xml_Helper
    {
        private static readonly CultureInfo C = CultureInfo.InvariantCulture;

        public static XmlDocument LoadXmlDocum(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            return document;
        }

        public static string SerializeXml(XmlDocument document) => document.OuterXml;

        public static XmlNode AddValue(XmlNode node, string name, object value)
        {
            XmlElement element = (node as XmlDocument ?? node.OwnerDocument).CreateElement(name);
            element.InnerText = XmlHelper.ToXmlString(value);
            return node.AppendChild(element);
        }

        /// <summary>
        /// Text of the first child element called name (or of node itself when it carries that
        /// name and has no such child).
        /// </summary>
        public static string GetValueStr(XmlNode node, string name, string defaultValue = null)
        {
            XmlNode valueNode = node?[name] ?? (node != null && node.Name == name ? node : null);
            return valueNode == null ? defaultValue : valueNode.InnerText;
        }

        public static int? GetValueInt(XmlNode node, string name, int? defaultValue = null) => getValue(node, name, defaultValue, s => int.Parse(s, C));
        public static long? GetValueLong(XmlNode node, string name, long? defaultValue = null) => getValue(node, name, defaultValue, s => long.Parse(s, C));
        public static short? GetValueShort(XmlNode node, string name, short? defaultValue = null) => getValue(node, name, defaultValue, s => short.Parse(s, C));
        public static ushort? GetValueUShort(XmlNode node, string name, ushort? defaultValue = null) => getValue(node, name, defaultValue, s => ushort.Parse(s, C));
        public static uint? GetValueUInt(XmlNode node, string name, uint? defaultValue = null) => getValue(node, name, defaultValue, s => uint.Parse(s, C));
        public static double? GetValueDouble(XmlNode node, string name, double? defaultValue = null) => getValue(node, name, defaultValue, s => double.Parse(s, C));
        public static float? GetValueSingle(XmlNode node, string name, float? defaultValue = null) => getValue(node, name, defaultValue, s => float.Parse(s, C));
        public static bool? GetValueBool(XmlNode node, string name, bool? defaultValue = null) => getValue(node, name, defaultValue, bool.Parse);
        public static Guid? GetValueGuid(XmlNode node, string name, Guid? defaultValue = null) => getValue(node, name, defaultValue, Guid.Parse);

        private static T? getValue<T>(XmlNode node, string name, T? defaultValue, Func<string, T> parse) where T : struct
        {
            string text = GetValueStr(node, name);
            if (string.IsNullOrEmpty(text))
                return defaultValue;
            try
            {
                return parse(text.Trim());
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                return defaultValue;
            }
        }
    }
}
