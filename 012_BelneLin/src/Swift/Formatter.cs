using System;
using System.IO;
using System.Text;
using GALVETIX.Time;

namespace BelneLin.Swift
{
    /// <summary>
    /// Byte-level codec of the Swift tracker protocol.
    /// Variable-length numbers (U32var) carry 7 bits per byte, lowest group first; bit 7 is set
    /// on every byte but the last, so values below 0x80 take one byte. Signed numbers (S32var)
    /// are zigzag-mapped first (0, -1, 1, -2 … become 0, 1, 2, 3 …). A string is its characters as
    /// U32var values followed by a 0 byte. Dates are packed as years since 1984 in bits 26 and
    /// up, month 22–25, day 17–21, hour 12–16, minute 6–11, second 0–5 (UTC); 0 stands for
    /// MinValue and 0xFFFFFFFF for MaxValue.
    /// </summary>
    public static class Formatter
    {
        /// <summary>
        /// The bits of a first byte that carry the value; the bit above them is the continuation
        /// bit and any bits higher still are flags of the caller.
        /// </summary>
        public enum FirstByteMask : byte
        {
            Bits5 = 0x1F,
            Bits6 = 0x3F,
            Bits7 = 0x7F,
        }

        public static void PackU32var(this Stream stream, uint value)
        {
            while (value >= 0x80)
            {
                stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            stream.WriteByte((byte)value);
        }

        public static uint UnPackU32var(this byte[] data, ref int offset)
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                if (shift > 28)
                    throw new InvalidDataException("U32var longer than 5 bytes");
                byte b = data[offset++];
                value |= (uint)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    return value;
            }
        }

        /// <summary>
        /// Reads a U32var whose first byte holds only the bits of mask, followed by the
        /// continuation bit; length is the number of bytes read.
        /// </summary>
        public static uint UnPackU32varWflags(byte[] data, int offset, FirstByteMask mask, out int length)
        {
            byte first = data[offset];
            uint value = (uint)(first & (byte)mask);
            int continuation = (byte)mask + 1;
            length = 1;
            if ((first & continuation) != 0)
            {
                int next = offset + 1;
                value |= UnPackU32var(data, ref next) << BitCount((byte)mask);
                length = next - offset;
            }
            return value;
        }

        private static int BitCount(byte mask)
        {
            int n = 0;
            for (; mask != 0; mask >>= 1) n++;
            return n;
        }

        public static void PackS32var(Stream stream, int value)
        {
            PackU32var(stream, (uint)((value << 1) ^ (value >> 31)));
        }

        public static int UnPackS32var(byte[] data, ref int offset)
        {
            uint v = UnPackU32var(data, ref offset);
            return (int)(v >> 1) ^ -(int)(v & 1);
        }

        public static void PackUnicodeString(Stream stream, string text)
        {
            foreach (char c in text ?? string.Empty)
            {
                PackU32var(stream, c);
            }
            stream.WriteByte(0);
        }

        public static string UnPackUnicodeString(byte[] data, ref int offset)
        {
            var sb = new StringBuilder();
            for (uint c = UnPackU32var(data, ref offset); c != 0; c = UnPackU32var(data, ref offset))
            {
                sb.Append((char)c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 7-bit characters, bit 7 set on every byte but the last; a single 0 byte is "".
        /// </summary>
        public static string UnPackASCII7var(byte[] data, ref int offset)
        {
            var sb = new StringBuilder();
            byte b;
            do
            {
                b = data[offset++];
                if ((b & 0x7F) != 0)
                    sb.Append((char)(b & 0x7F));
            }
            while ((b & 0x80) != 0);
            return sb.ToString();
        }

        public static ushort ReadLeUInt16(byte[] data, ref int offset)
        {
            ushort v = (ushort)(data[offset] | data[offset + 1] << 8);
            offset += 2;
            return v;
        }

        public static uint ReadLeUInt32(byte[] data, ref int offset)
        {
            uint v = (uint)(data[offset] | data[offset + 1] << 8 | data[offset + 2] << 16 | data[offset + 3] << 24);
            offset += 4;
            return v;
        }

        public static ushort ReadLeUInt16(Stream stream)
        {
            return (ushort)(ReadByte(stream) | ReadByte(stream) << 8);
        }

        public static uint ReadLeUInt32(Stream stream)
        {
            return ReadLeUInt16(stream) | (uint)ReadLeUInt16(stream) << 16;
        }

        private static int ReadByte(Stream stream)
        {
            int b = stream.ReadByte();
            if (b < 0)
                throw new EndOfStreamException();
            return b;
        }

        public static void WriteLeUInt16(Stream stream, ushort value)
        {
            stream.WriteByte((byte)value);
            stream.WriteByte((byte)(value >> 8));
        }

        public static void WriteLeUInt32(Stream stream, uint value)
        {
            WriteLeUInt16(stream, (ushort)value);
            WriteLeUInt16(stream, (ushort)(value >> 16));
        }

        public static void WriteLeUInt16(byte[] data, int offset, ushort value)
        {
            data[offset] = (byte)value;
            data[offset + 1] = (byte)(value >> 8);
        }

        public static ushort ReadBeUInt16(byte[] data, ref int offset)
        {
            return (ushort)ReadBe(data, ref offset, 2);
        }

        public static uint ReadBeUInt24(byte[] data, ref int offset)
        {
            return ReadBe(data, ref offset, 3);
        }

        public static uint ReadBeUInt32(byte[] data, ref int offset)
        {
            return ReadBe(data, ref offset, 4);
        }

        private static uint ReadBe(byte[] data, ref int offset, int count)
        {
            uint v = 0;
            for (int i = 0; i < count; i++)
                v = v << 8 | data[offset++];
            return v;
        }

        public static void WriteBeUInt16(Stream stream, ushort value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        public static void WriteBeUInt32(Stream stream, uint value)
        {
            WriteBeUInt16(stream, (ushort)(value >> 16));
            WriteBeUInt16(stream, (ushort)value);
        }

        /// <summary>
        /// CRC-16/CCITT: polynomial 0x1021, initial value 0xFFFF; a previous result passed as
        /// init continues the checksum.
        /// </summary>
        public static uint calc_crc16(byte[] data, int offset, int count, uint init = 0xFFFF)
        {
            uint crc = init & 0xFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= (uint)data[i] << 8;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (crc << 1 ^ 0x1021) & 0xFFFF : crc << 1 & 0xFFFF;
            }
            return crc;
        }

        public static uint calc_crc16(byte[] data)
        {
            return calc_crc16(data, 0, data.Length);
        }

        /// <summary>
        /// Covers the whole content of the stream, wherever its position is.
        /// </summary>
        public static uint calc_crc16(Stream stream, uint init = 0xFFFF)
        {
            byte[] data;
            if (stream is MemoryStream memory)
            {
                data = memory.ToArray();
            }
            else
            {
                var copy = new MemoryStream();
                stream.Position = 0;
                stream.CopyTo(copy);
                data = copy.ToArray();
            }
            return calc_crc16(data, 0, data.Length, init);
        }

        public static DateTimeEx IntToDateTime(uint value)
        {
            if (value == 0)
                return DateTimeEx.MinValue;
            if (value == 0xFFFFFFFF)
                return DateTimeEx.MaxValue;
            return new DateTimeEx((int)(value >> 26) + 1984, (int)(value >> 22 & 0x0F), (int)(value >> 17 & 0x1F),
                (int)(value >> 12 & 0x1F), (int)(value >> 6 & 0x3F), (int)(value & 0x3F), DateTimeExKind.Utc);
        }

        public static uint DateTimeToInt(DateTimeEx time)
        {
            if (time == DateTimeEx.MinValue)
                return 0;
            if (time == DateTimeEx.MaxValue)
                return 0xFFFFFFFF;
            DateTime t = time.UtcDateTime;
            return (uint)(t.Year - 1984) << 26 | (uint)t.Month << 22 | (uint)t.Day << 17 | (uint)t.Hour << 12 | (uint)t.Minute << 6 | (uint)t.Second;
        }
    }
}
