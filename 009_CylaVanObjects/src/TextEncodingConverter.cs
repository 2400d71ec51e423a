/*
 * Maps each member of the TextEncoding enumeration to the matching System.Text.Encoding instance,
 * and uses it to decode a byte slice to a string, to encode a string to bytes, or to hand back the
 * Encoding object itself. The three methods keep identical case lists, so a value added to one
 * switch but not to the others would decode but fail to encode, or the reverse. Any value outside
 * the six listed throws ArgumentOutOfRangeException.
 */
using CylaVan.Objects.Devices;
using System;
using System.Text;
namespace CylaVan.Objects
{
    public static class TextEncodingConverter
    {
        /// <summary>
        /// Decodes length bytes starting at offset; null data or a range that does not lie inside
        /// data makes Encoding.GetString throw.
        /// </summary>
        public static string GetEncodingString(TextEncoding encoding, byte[] data, int offset, int length)
        {
            switch (encoding)
            {
                case TextEncoding.ASCII:
                    return Encoding.ASCII.GetString(data, offset, length);
                case TextEncoding.UTF7:
                    return Encoding.UTF7.GetString(data, offset, length);
                case TextEncoding.UTF8:
                    return Encoding.UTF8.GetString(data, offset, length);
                case TextEncoding.UTF32:
                    return Encoding.UTF32.GetString(data, offset, length);
                case TextEncoding.Unicode:
                    return Encoding.Unicode.GetString(data, offset, length);
                case TextEncoding.BigEndianUnicode:
                    return Encoding.BigEndianUnicode.GetString(data, offset, length);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns a new array sized by the chosen encoding, e.g. "ab" gives 2 bytes in ASCII or
        /// UTF8, 4 in Unicode or BigEndianUnicode and 8 in UTF32, with no byte order mark.
        /// </summary>
        public static byte[] GetBytes(TextEncoding encoding, string text)
        {
            switch (encoding)
            {
                case TextEncoding.ASCII:
                    return Encoding.ASCII.GetBytes(text);
                case TextEncoding.UTF7:
                    return Encoding.UTF7.GetBytes(text);
                case TextEncoding.UTF8:
                    return Encoding.UTF8.GetBytes(text);
                case TextEncoding.UTF32:
                    return Encoding.UTF32.GetBytes(text);
                case TextEncoding.Unicode:
                    return Encoding.Unicode.GetBytes(text);
                case TextEncoding.BigEndianUnicode:
                    return Encoding.BigEndianUnicode.GetBytes(text);
                default:
                    throw new ArgumentOutOfRangeException("encoding");
            }
        }

        /// <summary>
        /// Returns the shared static instance, so callers can use its wider API, such as
        /// GetByteCount or GetDecoder, rather than the two shortcuts above.
        /// </summary>
        public static Encoding GetEncoding(TextEncoding encoding)
        {
            switch (encoding)
            {
                case TextEncoding.ASCII:
                    return Encoding.ASCII;
                case TextEncoding.UTF7:
                    return Encoding.UTF7;
                case TextEncoding.UTF8:
                    return Encoding.UTF8;
                case TextEncoding.UTF32:
                    return Encoding.UTF32;
                case TextEncoding.Unicode:
                    return Encoding.Unicode;
                case TextEncoding.BigEndianUnicode:
                    return Encoding.BigEndianUnicode;
                default:
                    throw new ArgumentOutOfRangeException("encoding");
            }
        }
    }
}
