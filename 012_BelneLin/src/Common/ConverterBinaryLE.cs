using System;
using System.IO;

namespace BelneLin.Common
{
    /// <summary>
    /// Reads and writes integers in little-endian order (lowest byte first), the twin of
    /// ConverterBinaryBE.
    /// </summary>
    public static class ConverterBinaryLE
    {
        public static short ReadInt16(byte[] data, int offset) => (short)(data[offset] | (data[offset + 1] << 8));
        public static ushort ReadUInt16(byte[] data, int offset) => (ushort)ReadInt16(data, offset);
        public static int ReadInt32(byte[] data, int offset) => data[offset] | (data[offset + 1] << 8) | (data[offset + 2] << 16) | (data[offset + 3] << 24);
        public static uint ReadUInt32(byte[] data, int offset) => (uint)ReadInt32(data, offset);

        public static short ReadInt16(Stream stream) => (short)(stream.ReadByte() | (stream.ReadByte() << 8));
        public static ushort ReadUInt16(Stream stream) => (ushort)ReadInt16(stream);
        public static int ReadInt32(Stream stream) => ReadInt16(stream) & 0xFFFF | (ReadInt16(stream) << 16);
        public static uint ReadUInt32(Stream stream) => (uint)ReadInt32(stream);

        public static void WriteInt16(byte[] data, int offset, short value) => WriteUInt16(data, offset, (ushort)value);
        public static void WriteUInt16(byte[] data, int offset, ushort value)
        {
            data[offset] = (byte)value;
            data[offset + 1] = (byte)(value >> 8);
        }
        public static void WriteInt32(byte[] data, int offset, int value) => WriteUInt32(data, offset, (uint)value);
        public static void WriteInt32(byte[] data, int offset, uint value) => WriteUInt32(data, offset, value);
        public static void WriteUInt32(byte[] data, int offset, uint value)
        {
            for (int i = 0; i < 4; i++)
                data[offset + i] = (byte)(value >> (8 * i));
        }

        public static void WriteInt16(Stream stream, short value) => WriteUInt16(stream, (ushort)value);
        public static void WriteUInt16(Stream stream, ushort value)
        {
            stream.WriteByte((byte)value);
            stream.WriteByte((byte)(value >> 8));
        }
        public static void WriteInt32(Stream stream, int value) => WriteUInt32(stream, (uint)value);
        public static void WriteInt32(Stream stream, uint value) => WriteUInt32(stream, value);
        public static void WriteUInt32(Stream stream, uint value)
        {
            for (int i = 0; i < 4; i++)
                stream.WriteByte((byte)(value >> (8 * i)));
        }
    }
}
