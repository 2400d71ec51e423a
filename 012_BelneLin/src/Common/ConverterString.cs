using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using BelneLin.Common.Delegates;

namespace BelneLin.Common
{
    /// <summary>
    /// Conversions between values and text: lists joined with a separator, hex dumps of byte
    /// arrays, and file sizes.
    /// </summary>
    public static class ConverterString
    {
        public const string C_SEPARATOR = ",";
        private static readonly char[] s_separators = { ',', ';' };

        public static string ListToString<T>(this IEnumerable<T> list, Function<string, T> converter = null, string separator = C_SEPARATOR)
        {
            if (list == null) return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (T item in list)
            {
                if (sb.Length > 0) sb.Append(separator);
                sb.Append(converter != null ? converter(item) : XmlHelper.ToXmlString(item));
            }
            return sb.ToString();
        }

        public static List<T> StringToList<T>(this string value, char[] separators)
        {
            return StringToList<T>(value, null, separators);
        }

        /// <summary>
        /// Empty parts are skipped. Without a parser each part is converted in the invariant
        /// culture (enums by name or number).
        /// </summary>
        public static List<T> StringToList<T>(this string value, Function<T, string> parser = null, char[] separators = null)
        {
            List<T> result = new List<T>();
            if (string.IsNullOrEmpty(value)) return result;
            foreach (string part in value.Split(separators ?? s_separators, StringSplitOptions.RemoveEmptyEntries))
            {
                if (parser != null)
                    result.Add(parser(part));
                else if (typeof(T).IsEnum)
                    result.Add((T)Enum.Parse(typeof(T), part.Trim(), true));
                else
                    result.Add((T)Convert.ChangeType(typeof(T) == typeof(string) ? part : part.Trim(), typeof(T), CultureInfo.InvariantCulture));
            }
            return result;
        }

        public static string ArrayToHex(this byte[] data)
        {
            if (data == null) return string.Empty;
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// Reads pairs of hex digits; white space is ignored.
        /// </summary>
        public static byte[] HexToArray(this string value)
        {
            if (string.IsNullOrEmpty(value)) return new byte[0];
            StringBuilder digits = new StringBuilder(value.Length);
            foreach (char c in value)
                if (!char.IsWhiteSpace(c)) digits.Append(c);
            if (digits.Length % 2 != 0) throw new FormatException("Odd number of hex digits");
            byte[] result = new byte[digits.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = byte.Parse(digits.ToString(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return result;
        }

        public static string SizeToString(long size)
        {
            return BelneLin.Objects.FileSize.NormalizeString(size);
        }
    }
}
