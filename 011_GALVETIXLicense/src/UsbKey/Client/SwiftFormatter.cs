using System.IO;

namespace GALVETIX.License.UsbKey.Client
{
    /// <summary>
    /// Byte helpers of the key protocol: little-endian reads, 7-bit variable-length integers
    /// (low group first, high bit = more follows) and the CRC-16 of frames (CCITT: poly 0x1021, init 0xFFFF).
    /// </summary>
    public static class SwiftFormatter
    {
        public static ushort ReadLeUInt16(byte[] data, int offset)
        {
            return (ushort)(data[offset] | data[offset + 1] << 8);
        }

        public static uint ReadLeUInt32(byte[] data, int offset)
        {
            return (uint)(data[offset] | data[offset + 1] << 8 | data[offset + 2] << 16 | data[offset + 3] << 24);
        }

        public static uint UnPackU32var(byte[] data, ref int offset)
        {
            uint result = 0;
            for (int shift = 0; shift < 35; shift += 7)
            {
                byte b = data[offset++];
                result |= (uint)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    break;
            }
            return result;
        }

        public static void PackU32var(Stream stream, uint value)
        {
            while (value >= 0x80)
            {
                stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            stream.WriteByte((byte)value);
        }

        public static int calc_crc16(byte[] data)
        {
            return calc_crc16(data, 0, data.Length);
        }

        public static int calc_crc16(byte[] data, int offset, int length)
        {
            int crc = 0xFFFF;
            for (int i = offset; i < offset + length; i++)
            {
                crc ^= data[i] << 8;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (crc << 1) ^ 0x1021 : crc << 1;
                crc &= 0xFFFF;
            }
            return crc;
        }
    }
}
