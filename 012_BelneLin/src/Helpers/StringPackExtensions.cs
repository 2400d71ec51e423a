using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace BelneLin.Helpers
{
    /// <summary>
    /// String lists kept in one text column, and other string forms.
    /// </summary>
    public static class StringPackExtensions
    {
        /// <summary>
        /// The items separated by ';', with '\' before a ';' or '\' inside an item.
        /// </summary>
        public static string PackStr(this string[] items)
        {
            return string.Join(";", items.Select(i => (i ?? string.Empty).Replace("\\", "\\\\").Replace(";", "\\;")));
        }

        public static string[] UnpackStr(this string packed)
        {
            List<string> items = new List<string>();
            if (string.IsNullOrEmpty(packed)) return items.ToArray();
            StringBuilder item = new StringBuilder();
            for (int i = 0; i < packed.Length; i++)
            {
                char c = packed[i];
                if (c == '\\' && i + 1 < packed.Length) item.Append(packed[++i]);
                else if (c == ';')
                {
                    items.Add(item.ToString());
                    item.Clear();
                }
                else item.Append(c);
            }
            items.Add(item.ToString());
            return items.ToArray();
        }

        /// <summary>Only the digits of the text, e.g. "+1 (234) 5" gives "12345".</summary>
        public static string FilterDigitSymbols(this string text)
        {
            return new string((text ?? string.Empty).Where(char.IsDigit).ToArray());
        }

        /// <summary>An XML date and time (xs:dateTime) as a DateTime.</summary>
        public static System.DateTime DeserializeXmlDateTime(this string text)
        {
            return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
        }
    }
}
