using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace GALVETIX.Common.Helpers
{
    /// <summary>
    /// Reads and writes settings kept as child elements (name = element name, value = its text)
    /// and as attributes. Values are written with the invariant culture.
    /// </summary>
    public static class Xml_Helper
    {
        public static XmlDocument LoadXmlDocum(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// The document as text, without an XML declaration unless the document holds one, so the
        /// root element is the first child when the text is loaded again.
        /// </summary>
        public static string SerializeXml(XmlDocument doc)
        {
            return doc.OuterXml;
        }

        /// <summary>
        /// The first child element called name, or null.
        /// </summary>
        public static XmlNode FindElement(XmlNode node, string name)
        {
            if (node == null)
                return null;
            foreach (XmlNode child in node.ChildNodes)
                if (child.NodeType == XmlNodeType.Element && child.Name == name)
                    return child;
            return null;
        }

        public static XmlNode FindOrAddNode(XmlNode node, string name)
        {
            var found = FindElement(node, name);
            if (found != null)
                return found;
            var doc = node as XmlDocument ?? node.OwnerDocument;
            return node.AppendChild(doc.CreateElement(name));
        }

        /// <summary>
        /// Appends a child element holding the value's text; null gives an empty element.
        /// </summary>
        public static XmlNode AddValue(XmlNode node, string name, object value)
        {
            var elem = (node as XmlDocument ?? node.OwnerDocument).CreateElement(name);
            elem.InnerText = ToText(value);
            return node.AppendChild(elem);
        }

        /// <summary>
        /// Sets the text of the child element called name, adding it when missing.
        /// </summary>
        public static XmlNode AddUpdateValue(XmlNode node, string name, object value)
        {
            var elem = FindOrAddNode(node, name);
            elem.InnerText = ToText(value);
            return elem;
        }

        public static void AppendUpdateAttribute(XmlDocument doc, XmlNode node, string name, object value)
        {
            var attr = node.Attributes[name] ?? node.Attributes.Append(doc.CreateAttribute(name));
            attr.Value = ToText(value);
        }

        public static string GetAttributeValue(XmlNode node, string name, string defaultValue)
        {
            var attr = node?.Attributes?[name];
            return attr == null ? defaultValue : attr.Value;
        }

        /// <summary>
        /// Text of the child element called name (or of node itself when it carries that name);
        /// defaultValue when there is none.
        /// </summary>
        public static string GetValueStr(XmlNode node, string name, string defaultValue = null)
        {
            var valueNode = node != null && node.Name == name && FindElement(node, name) == null ? node : FindElement(node, name);
            return valueNode == null ? defaultValue : valueNode.InnerText;
        }

        /// <summary>
        /// Text of the root element of an XML string made by SerializeValue.
        /// </summary>
        public static string GetValueStr(string xml)
        {
            return LoadXmlDocum(xml).DocumentElement.InnerText;
        }

        static readonly CultureInfo C = CultureInfo.InvariantCulture;
        public static int? GetValueInt(XmlNode node, string name, int? defaultValue = null) => GetValue(node, name, defaultValue, s => int.Parse(s, C));
        public static double? GetValueDouble(XmlNode node, string name, double? defaultValue = null) => GetValue(node, name, defaultValue, s => double.Parse(s, C));
        public static bool? GetValueBool(XmlNode node, string name, bool? defaultValue = null) => GetValue(node, name, defaultValue, bool.Parse);
        public static Guid? GetValueGuid(XmlNode node, string name, Guid? defaultValue = null) => GetValue(node, name, defaultValue, Guid.Parse);

        /// <summary>
        /// The stored message as an Exception; null when the element is missing or empty.
        /// </summary>
        public static Exception GetValueException(XmlNode node, string name)
        {
            var text = GetValueStr(node, name);
            return string.IsNullOrEmpty(text) ? null : new Exception(text);
        }

        /// <summary>
        /// One element called name holding value, as an XML string.
        /// </summary>
        public static string SerializeValue(string name, string value)
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement(name)).InnerText = value;
            return doc.OuterXml;
        }

        /// <summary>
        /// Adds an element called name under node, holding each XML string as a child.
        /// </summary>
        public static XmlNode AddListOfObjectsXmlSerialized(XmlNode node, string name, List<string> list)
        {
            var doc = node as XmlDocument ?? node.OwnerDocument;
            var listNode = node.AppendChild(doc.CreateElement(name));
            foreach (var item in list)
                listNode.AppendChild(doc.ImportNode(LoadXmlDocum(item).DocumentElement, true));
            return listNode;
        }

        /// <summary>
        /// The outer XML of each child element of the element called name (or of node itself when
        /// it carries that name).
        /// </summary>
        public static List<string> GetListXmlObjects(XmlNode node, string name)
        {
            var result = new List<string>();
            var listNode = node != null && node.Name == name ? node : FindElement(node, name);
            if (listNode != null)
                foreach (XmlNode child in listNode.ChildNodes)
                    if (child.NodeType == XmlNodeType.Element)
                        result.Add(child.OuterXml);
            return result;
        }

        static T? GetValue<T>(XmlNode node, string name, T? defaultValue, Func<string, T> parse) where T : struct
        {
            var text = GetValueStr(node, name);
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

        static string ToText(object value)
        {
            if (value == null)
                return string.Empty;
            if (value is Exception ex)
                return ex.Message;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
