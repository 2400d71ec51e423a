/*
 * Three-part firmware version with an optional one-letter prefix, built either from text or from a
 * value packed as version << 16 | codeplug << 8 | revision. Ordering, hashing and the comparison
 * operators use only the packed value, while Equals also requires the same Prefix. As a result,
 * R01.02.03 == 01.02.03 is true, but Equals between them returns false.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace GALVETIX.License.UsbKey.Info
{
    public class SwiftVersion : IComparable<SwiftVersion>
    {
        /// <summary>
        /// The first pattern matches a letter followed by the dd.dd.dd shape at the start of the
        /// text; the second pattern may match anywhere in the text.
        /// </summary>
        private static readonly Regex c_formatR000000 = new Regex(@"^[A-Za-z][0-9][0-9].[0-9][0-9].[0-9][0-9]", RegexOptions.Compiled);
        private static readonly Regex c_format000000 = new Regex(@"[0-9][0-9].[0-9][0-9].[0-9][0-9]", RegexOptions.Compiled);
        /// <summary>
        /// Returned by Parse for any input it cannot read.
        /// </summary>
        public static readonly SwiftVersion EmptyVersion = new SwiftVersion();

        [XmlAttribute]
        public string Prefix { get; set; } = string.Empty;

        public SwiftVersion()
        {

        }

        public SwiftVersion(byte version, byte codeplug, byte revision)
        {
            Version = version;
            Codeplug = codeplug;
            Revision = revision;
        }

        [XmlAttribute]
        public byte Version { get; set; }

        [XmlAttribute]
        public byte Codeplug { get; set; }

        [XmlAttribute]
        public byte Revision { get; set; }

        public override bool Equals(object obj)
        {
            var otherVersion = obj as SwiftVersion;
            if (otherVersion is null)
                return false;

            return Prefix.Equals(otherVersion.Prefix) &&
                   Version == otherVersion.Version &&
                   Codeplug == otherVersion.Codeplug &&
                   Revision == otherVersion.Revision;
        }

        public override int GetHashCode()
        {
            // The hash is the packed value, so 1.2.3 gives 66051, and Prefix does not affect it.
            return (int)ToUint();
        }

        public int CompareTo(SwiftVersion other)
        {
            // Any instance ranks above null.
            if (other is null) return 1;
            if (ToUint() == other.ToUint()) return 0;
            if (ToUint() <= other.ToUint()) return -1; else return 1;
        }

        public override string ToString()
        {
            // Each part is printed as two digits, so version 1, codeplug 2 and revision 3 give
            // 01.02.03 after the prefix.
            return Prefix + Version.ToString("D2") + "." + Codeplug.ToString("D2") + "." + Revision.ToString("D2");
        }

        private uint ToUint()
        {
            return (uint)(Version << 16 | Codeplug << 8 | Revision);
        }

        public static bool operator ==(SwiftVersion p1, SwiftVersion p2)
        {
            // Two nulls are equal; otherwise equality means CompareTo returns 0, which ignores
            // Prefix.
            if (p1 is null) return p2 is null;
            return p1.CompareTo(p2) == 0;
        }

        public static bool operator !=(SwiftVersion p1, SwiftVersion p2)
        {
            if (p1 is null) return !(p2 is null);
            return p1.CompareTo(p2) != 0;
        }

        public static bool operator >(SwiftVersion p1, SwiftVersion p2)
        {
            if (p1 is null) return p2.CompareTo(p1) < 0;
            return p1.CompareTo(p2) > 0;
        }

        public static bool operator <(SwiftVersion p1, SwiftVersion p2)
        {
            if (p1 is null) return p2.CompareTo(p1) > 0;
            return p1.CompareTo(p2) < 0;
        }

        public static bool operator <=(SwiftVersion p1, SwiftVersion p2)
        {
            if (p1 is null) return p2.CompareTo(p1) >= 0;
            return p1.CompareTo(p2) <= 0;
        }

        public static bool operator >=(SwiftVersion p1, SwiftVersion p2)
        {
            if (p1 is null) return p2.CompareTo(p1) <= 0;
            return p1.CompareTo(p2) >= 0;
        }

        public static SwiftVersion Parse(string sourceStr)
        {
            // Text after the first NUL is dropped, so a zero-padded buffer parses as its text part
            // alone.
            sourceStr = sourceStr.Split(new char[] { '\0' })[0];

            if (c_format000000.IsMatch(sourceStr))
            {
                string strPrefix = string.Empty;
                // A leading letter becomes Prefix: R01.02.03 gives Prefix R and parts 1, 2 and 3.
                if (c_formatR000000.IsMatch(sourceStr))
                {
                    strPrefix += sourceStr[0];
                    sourceStr = sourceStr.Remove(0, 1);
                }
                var arr = sourceStr.Split('.');
                // Falls through to EmptyVersion unless the text splits into exactly three values
                // that each fit in a byte.
                if (arr.Length == 3 &&
                    byte.TryParse(arr[0], out byte ver) &&
                    byte.TryParse(arr[1], out byte cp) &&
                    byte.TryParse(arr[2], out byte rev))
                {
                    return new SwiftVersion { Prefix = strPrefix, Version = ver, Codeplug = cp, Revision = rev };
                }
            }
            else if (uint.TryParse(sourceStr, out uint result))
            {
                // Plain digits are read as a packed number: 66051 is 0x010203, which gives
                // 01.02.03.
                return Parse(result);
            }
            return EmptyVersion;
        }

        public static SwiftVersion Parse(uint versionNumber)
        {
            // Bits 16–23, 8–15 and 0–7 become version, codeplug and revision; any higher bits are
            // discarded.
            return new SwiftVersion
            {
                Version = (byte)(versionNumber >> 16),
                Codeplug = (byte)((versionNumber >> 8) & 0xFF),
                Revision = (byte)(versionNumber & 0xFF)
            };
        }
    }
}
