/*
 * Device identity record parsed from device replies and written back in a compact packed layout.
 * The byte constructor reads an error byte followed by the same fields that Deserialize reads.
 * Serialize writes those fields in the same order without the error byte. Equality compares hashes
 * built from the serial CRC, device id and firmware, while SerialEquals compares only the serial
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using GALVETIX.License.UsbKey.Client;

namespace GALVETIX.License.UsbKey.Info
{
    public class SwiftDeviceInfo : IEquatable<SwiftDeviceInfo>
    {
        #region Public data & properties

        public const uint MiniumLength = 6;
        public byte[] SerialNumber { get; set; } = new byte[0];

        /// <summary>
        /// Products, Key and ErrorCode are left out of XML serialization, while the serial number,
        /// device id and firmware are kept.
        /// </summary>
        [XmlIgnore]
        public List<int> Products { get; private set; } = new List<int>();

        public SwiftDeviceInfo()
        {
        }

        public SwiftDeviceInfo(byte[] data)
        {
            int offset = 0;
            // Reads the error byte, key, one device-id byte, packed firmware version, product
            // bitmask, serial length and serial bytes in that order. The packed values are read by
            // SwiftFormatter.UnPackU32var, which advances offset past each one.
            ErrorCode = data[offset++];
            Key = SwiftFormatter.UnPackU32var(data, ref offset);
            DeviceUid = (SwiftDeviceID)data[offset++];
            FirmwareId = SwiftVersion.Parse(SwiftFormatter.UnPackU32var(data, ref offset));

            uint products = SwiftFormatter.UnPackU32var(data, ref offset);
            Products = new List<int>();
            // A set bit i means product i + 1 is active; for example, mask 0b101 gives products 1
            // and 3.
            for (int i = 0; i < 32; i++)
            {
                if ((products & (1 << i)) != 0)
                {
                    Products.Add(i + 1);
                }
            }

            uint serialLength = SwiftFormatter.UnPackU32var(data, ref offset);
            // Keeps the copy inside data. With 20 bytes, offset 12 and length 10, the length
            // exceeds the 8 remaining bytes, so the call throws instead of reading past the end.
            if (offset > data.Length || serialLength > data.Length - offset)
                throw new ArgumentOutOfRangeException(nameof(data), "Serial number length exceeds the remaining data.");
            SerialNumber = new byte[serialLength];
            Array.Copy(data, offset, SerialNumber, 0, serialLength);
        }

        public SwiftDeviceID DeviceUid { get; set; }

        public SwiftVersion FirmwareId { get; set; }

        [Obsolete]
        public string FwVersion => FirmwareId.ToString();

        [XmlIgnore]
        public uint Key { get; private set; }

        [XmlIgnore]
        public byte ErrorCode { get; }

        public bool Equals(SwiftDeviceInfo otherDeviceInfo)
        {
            if (otherDeviceInfo is null)
                return false;

            // Two records are equal exactly when their hash codes match; SerialEquals is the
            // byte-by-byte comparison.
            return (GetHashCode() == otherDeviceInfo.GetHashCode());
        }

        public bool SerialEquals(SwiftDeviceInfo otherDeviceInfo)
        {
            if (otherDeviceInfo is null)
                return false;

            return (SerialNumber.Length == otherDeviceInfo.SerialNumber.Length) && (SerialNumber.SequenceEqual(otherDeviceInfo.SerialNumber));
        }

        public override int GetHashCode()
        {
            // Mixes the serial CRC, device id and firmware. With crc 1 and a device hash of 2,
            // hash is 1 + (7 + 2) = 10, which then becomes 10 + 70 + the firmware hash.
            ushort crc = (ushort)SwiftFormatter.calc_crc16(SerialNumber);
            int hash = crc + (crc * 7 + DeviceUid.GetHashCode());
            hash += hash * 7 + FirmwareId.GetHashCode();
            return hash;
        }

        /// <summary>
        /// Virtual so subclasses can extend it, and returns this for chaining. Unlike the byte
        /// constructor, it expects no leading error byte and leaves ErrorCode unchanged.
        /// </summary>
        public virtual SwiftDeviceInfo Deserialize(byte[] data)
        {
            int offset = 0;
            Key = SwiftFormatter.UnPackU32var(data, ref offset);
            DeviceUid = (SwiftDeviceID)data[offset++];
            FirmwareId = SwiftVersion.Parse(SwiftFormatter.UnPackU32var(data, ref offset));

            uint products = SwiftFormatter.UnPackU32var(data, ref offset);
            Products = new List<int>();
            for (int i = 0; i < 32; i++)
            {
                if ((products & (1 << i)) != 0)
                {
                    Products.Add(i + 1);
                }
            }

            uint serialLength = SwiftFormatter.UnPackU32var(data, ref offset);
            if (offset > data.Length || serialLength > data.Length - offset)
                throw new ArgumentOutOfRangeException(nameof(data), "Serial number length exceeds the remaining data.");
            SerialNumber = new byte[serialLength];
            Array.Copy(data, offset, SerialNumber, 0, serialLength);

            return this;
        }

        public byte[] Serialize()
        {
            using (var stream = new MemoryStream())
            {
                SwiftFormatter.PackU32var(stream, Key);
                SwiftFormatter.PackU32var(stream, (uint)DeviceUid);
                // Uses the same packing that SwiftVersion.Parse(uint) reverses, so 1.2.3 becomes
                // 0x010203; Prefix is not stored.
                SwiftFormatter.PackU32var(stream, (uint)(FirmwareId.Version << 16) | (uint)(FirmwareId.Codeplug << 8) | FirmwareId.Revision);

                uint products = 0;
                foreach (var item in Products)
                {
                    int product = item - 1;
                    // Product ids above 32 throw OverflowException, and id 32 sets bit 31.
                    if (product >= 32) throw new OverflowException();
                    products |= (uint)(1 << product);
                }

                SwiftFormatter.PackU32var(stream, products);

                SwiftFormatter.PackU32var(stream, (uint)SerialNumber.Length);
                stream.Write(SerialNumber, 0, SerialNumber.Length);

                return stream.ToArray();
            }
        }

        public string SerialNumberToString()
        {
            var sb = new System.Text.StringBuilder();

            foreach (byte b in SerialNumber)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }

        public string Dump()
        {
            string resultString = "";

            resultString += string.Format("Device type: {0}\n", DeviceUid);
            // Prints the serial with hyphens, such as 0A-BC, while SerialNumberToString gives
            // 0ABC.
            resultString += string.Format("Serial number: {0}\n", SerialNumber == null ? "" : BitConverter.ToString(SerialNumber));
            resultString += string.Format("Firmware version: {0}\n", FirmwareId);
            resultString += "Activated products id:\n";
            Products.ForEach(id => { resultString += id + "\n"; });
            resultString += string.Format("Error code: {0}\n", ErrorCode);

            return resultString;
        }

        public override string ToString()
        {
            return $"{DeviceUid} {FirmwareId}";
        }

        #endregion

        /// <summary>
        /// Shared placeholder with an empty serial and default values for everything else;
        /// FirmwareId stays null.
        /// </summary>
        public static readonly SwiftDeviceInfo Unknown = new SwiftDeviceInfo
        {
            SerialNumber = new byte[0]
        };
    }
}
