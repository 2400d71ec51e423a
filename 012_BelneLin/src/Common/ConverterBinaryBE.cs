using System;
using System.IO;
using System.Net;
using System.Text;

namespace BelneLin.Common
{
    /// <summary>
    /// Статический класс, предназначенный для чтения/записи базовых примитивных типов C#
    /// в двоичные данные, в формат big endian (старший бит по наименьшему пути).
    /// </summary>
    public static class ConverterBinaryBE
    { 
        /// <summary>
        /// Чтение базового блока типа Int16.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        public static Int16 ReadInt16(byte[] data, int offset)
        {
            // Reads the high byte first, then the low byte. The cast to Int16 keeps the low 16
            // bits, so 0xFF 0xFE gives -2.
            return (Int16)(((data[offset] << 8)) | (data[offset + 1]));
        }

        /// <summary>
        /// Чтение базового блока типа Int16.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        public static Int16 ReadInt16(Stream stream)
        {
            // The left operand of | is evaluated first, so the first byte read from the stream
            // becomes the high byte. If the stream is at its end, ReadByte returns -1, and the
            // result then has all bits set instead of signalling an error.
            return (Int16)(((stream.ReadByte() << 8)) | (stream.ReadByte()));
        }

        /// <summary>
        /// Запись базового блока типа Int16.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteInt16(byte[] data, int offset, Int16 value)
        {
            data[offset] = (byte)((value >> 8) & 0x00FF);
            data[offset + 1] = (byte)(value & 0x00FF);
        }

        /// <summary>
        /// Запись базового блока типа Int16.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteInt16(Stream stream, Int16 value)
        {
            stream.WriteByte((byte)((value >> 8) & 0x00FF));
            stream.WriteByte((byte)(value & 0x00FF));
        }

        /// <summary>
        /// Чтение базового блока типа UInt16.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        public static UInt16 ReadUInt16(byte[] data, int offset)
        {
            return (UInt16)(((data[offset] << 8)) | (data[offset + 1]));
        }

        /// <summary>
        /// Чтение базового блока типа UInt16.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        public static UInt16 ReadUInt16(Stream stream)
        {
            return (UInt16)(((stream.ReadByte() << 8)) | (stream.ReadByte()));
        }

        /// <summary>
        /// Запись базового блока типа UInt16.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteUInt16(byte[] data, int offset, UInt16 value)
        {
            data[offset] = (byte)((value >> 8) & 0x00FF);
            data[offset + 1] = (byte)(value & 0x00FF);
        }

        /// <summary>
        /// Запись базового блока типа UInt16.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteUInt16(Stream stream, UInt16 value)
        {
            stream.WriteByte((byte)((value >> 8) & 0x00FF));
            stream.WriteByte((byte)(value & 0x00FF));
        }

        /// <summary>
        /// Чтение базового блока типа Int32.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        public static Int32 ReadInt32(byte[] data, int offset)
        {
            // Bytes are shifted in most significant first, so 0x12 0x34 0x56 0x78 gives
            // 0x12345678. The byte operand is widened to int without sign extension, so only the
            // shift carries the sign bit.
            Int32 tempData = 0;

            for (int i = 0; i < 4; i++)
            {
                tempData <<= 8;
                tempData |= data[offset + i];
            }
            return tempData;
        }

        /// <summary>
        /// Чтение базового блока типа Int32.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        public static Int32 ReadInt32(Stream stream)
        {
            Int32 tempData = 0;

            for (int i = 0; i < 4; i++)
            {
                tempData <<= 8;
                // The stream overloads do not check for the -1 that ReadByte returns at end of
                // stream. ORing in -1 sets all 32 bits.
                tempData |= stream.ReadByte();
            }
            return tempData;
        }

        /// <summary>
        /// Чтение базового блока типа IPAddress.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        public static IPAddress ReadIPAddress(Stream stream)
        {
            // The stream overload keeps reading until 4 bytes arrive. If the stream ends early,
            // the remaining bytes of addr stay zero.
            byte[] addr = new byte[4];           
            int read = 0;
            while (read < 4)
            {
                int n = stream.Read(addr, read, 4 - read);
                if (n <= 0)
                    break;
                read += n;
            }
            // A 4-byte array produces an IPv4 address. The bytes are kept in wire order, which is
            // already network byte order, so no swapping is needed.
            return new IPAddress(addr);
        }

        /// <summary>
        /// Чтение базового блока типа IPAddress.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        public static IPAddress ReadIPAddress(byte[] data, int offset)
        {
            byte[] addr = new byte[4];
            Buffer.BlockCopy(data, offset, addr, 0, 4);
            return new IPAddress(addr);
        }

        /// <summary>
        /// Запись базового блока типа Int32.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteInt32(byte[] data, int offset, Int32 value)
        {
            data[offset] = (byte)((value >> 24) & 0xFF);
            data[offset + 1] = (byte)((value >> 16) & 0xFF);
            data[offset + 2] = (byte)((value >> 8) & 0xFF);
            data[offset + 3] = (byte)(value & 0xFF);
        }

        /// <summary>
        /// Запись базового блока типа Int32.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteInt32(Stream stream, Int32 value)
        {
            stream.WriteByte((byte)((value >> 24) & 0xFF));
            stream.WriteByte((byte)((value >> 16) & 0xFF));
            stream.WriteByte((byte)((value >> 8) & 0xFF));
            stream.WriteByte((byte)(value & 0xFF));
        }

        /// <summary>
        /// Чтение базового блока типа UInt32.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        public static UInt32 ReadUInt32(byte[] data, int offset)
        {
            UInt32 tempData = 0;

            for (int i = 0; i < 4; i++)
            {
                tempData <<= 8;
                tempData |= data[offset + i];
            }
            return tempData;
        }

        /// <summary>
        /// Чтение базового блока типа UInt32.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        public static UInt32 ReadUInt32(Stream stream)
        {
            UInt32 tempData = 0;

            for (int i = 0; i < 4; i++)
            {
                tempData <<= 8;
                tempData |= (UInt32)stream.ReadByte();
            }
            return tempData;
        }

        /// <summary>
        /// Запись базового блока типа UInt32.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteUInt32(byte[] data, int offset, UInt32 value)
        {
            data[offset] = (byte)((value >> 24) & 0xFF);
            data[offset + 1] = (byte)((value >> 16) & 0xFF);
            data[offset + 2] = (byte)((value >> 8) & 0xFF);
            data[offset + 3] = (byte)(value & 0xFF);
        }

        /// <summary>
        /// Запись базового блока типа UInt32.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteUInt32(Stream stream, UInt32 value)
        {
            stream.WriteByte((byte)((value >> 24) & 0xFF));
            stream.WriteByte((byte)((value >> 16) & 0xFF));
            stream.WriteByte((byte)((value >> 8) & 0xFF));
            stream.WriteByte((byte)(value & 0xFF));
        }


        /// <summary>
        /// Чтение базового блока типа UInt24.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        public static UInt32 ReadUInt24(byte[] data, int offset)
        {
            UInt32 tempData = 0;

            // Only three bytes are consumed, so the result is always in the range 0 to 0xFFFFFF.
            // For example, 0x01 0x02 0x03 gives 0x010203.
            for (int i = 0; i < 3; i++)
            {
                tempData <<= 8;
                tempData |= data[offset + i];
            }
            return tempData;
        }

        /// <summary>
        /// Чтение базового блока типа UInt24.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        public static UInt32 ReadUInt24(Stream stream)
        {
            UInt32 tempData = 0;

            for (int i = 0; i < 3; i++)
            {
                tempData <<= 8;
                tempData |= (UInt32)stream.ReadByte();
            }
            return tempData;
        }

        /// <summary>
        /// Запись базового блока типа UInt24.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteUInt24(byte[] data, int offset, UInt32 value)
        {
            // Only the low 24 bits of value are written. Any bits above bit 23 are dropped without
            // an error.
            data[offset] = (byte)((value >> 16) & 0xFF);
            data[offset + 1] = (byte)((value >> 8) & 0xFF);
            data[offset + 2] = (byte)(value & 0xFF);
        }

        /// <summary>
        /// Запись базового блока типа UInt24.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteUInt24(Stream stream, UInt32 value)
        {
            stream.WriteByte((byte)((value >> 16) & 0xFF));
            stream.WriteByte((byte)((value >> 8 & 0xFF)));
            stream.WriteByte((byte)(value & 0xFF));
        }

        /// <summary>
        /// Запись базового блока типа Int64.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteInt64(byte[] data, int offset, Int64 value)
        {
            // Filling from the last index backwards puts the least significant byte at offset+7.
            // This gives big-endian order without computing shift amounts.
            for (int i = 7; i >= 0; i--)
            {
                data[offset + i] = (byte)(value & 0xFF);
                // This is an arithmetic shift on Int64. By the time it matters, all eight bytes
                // have already been written, so sign extension does not affect the output.
                value >>= 8;
            }
        }

        /// <summary>
        /// Запись базового блока типа Int64.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteInt64(Stream stream, Int64 value)
        {
            stream.WriteByte((byte)((value >> 56) & 0xFF));
            stream.WriteByte((byte)((value >> 48) & 0xFF));
            stream.WriteByte((byte)((value >> 40) & 0xFF));
            stream.WriteByte((byte)((value >> 32) & 0xFF));
            stream.WriteByte((byte)((value >> 24) & 0xFF));
            stream.WriteByte((byte)((value >> 16) & 0xFF));
            stream.WriteByte((byte)((value >> 8) & 0xFF));
            stream.WriteByte((byte)(value & 0xFF));
        }

        /// <summary>
        /// Чтение базового блока типа Int64.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        public static Int64 ReadInt64(byte[] data, int offset)
        {
            Int64 tempData = 0;

            // After eight shifts of 8 bits each, the first byte ends up in bits 56 to 63. It
            // therefore sets the sign of the Int64 result.
            for (int i = 0; i < 8; i++)
            {
                tempData <<= 8;
                tempData |= data[offset + i];
            }
            return tempData;
        }

        /// <summary>
        /// Чтение базового блока типа UInt64.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        public static UInt64 ReadUInt64(byte[] data, int offset)
        {
            UInt64 tempData = 0;

            for (int i = 0; i < 8; i++)
            {
                tempData <<= 8;
                tempData |= data[offset + i];
            }
            return tempData;
        }

        /// <summary>
        /// Запись базового блока типа UInt64.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteUInt64(byte[] data, int offset, UInt64 value)
        {
            for (int i = 7; i >= 0; i--)
            {
                data[offset + i] = (byte)(value & 0xFF);
                value >>= 8;
            }
        }

        /// <summary>
        /// Запись базового блока типа UInt64.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteUInt64(Stream stream, UInt64 value)
        {
            stream.WriteByte((byte)((value >> 56) & 0xFF));
            stream.WriteByte((byte)((value >> 48) & 0xFF));
            stream.WriteByte((byte)((value >> 40) & 0xFF));
            stream.WriteByte((byte)((value >> 32) & 0xFF));
            stream.WriteByte((byte)((value >> 24) & 0xFF));
            stream.WriteByte((byte)((value >> 16) & 0xFF));
            stream.WriteByte((byte)((value >> 8) & 0xFF));
            stream.WriteByte((byte)(value & 0xFF));
        }

        /// <summary>
        /// Запись базового блока типа IPAddress.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteIPAddress(Stream stream, IPAddress value)
        {
            // GetAddressBytes returns bytes in network order. Only the first 4 are written, so for
            // an IPv6 address the rest of the address is lost. An array shorter than 4 bytes makes
            // Write throw.
            byte[] tempData = value.GetAddressBytes();
            stream.Write(tempData, 0, 4);
        }

        /// <summary>
        /// Запись базового блока типа IPAddress.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        /// <param name="value">Записываемое значение.</param>
        public static void WriteIPAddress(byte[] data, int offset, IPAddress value)
        { 
            byte[] src = value.GetAddressBytes();
            // Copies exactly 4 bytes into data at offset. The same IPv4-only width rule applies
            // here as in the stream overload.
            Buffer.BlockCopy(src, 0, data, offset,4);
        }

        /// <summary>
        /// Чтение базового блока типа GUID.
        /// </summary>
        /// <param name="data">Массив данных.</param>
        /// <param name="offset">Смещение.</param>
        public static Guid ReadGuid(byte[] data, int offset)
        {
            // The first three Guid fields are stored big-endian, and the last 8 bytes are stored
            // as-is. This is the same layout WriteGuid produces, so the two overloads round-trip.
            int a = ReadInt32(data, offset);
            Int16 b = ReadInt16(data, offset + 4);
            Int16 c = ReadInt16(data, offset + 6);
            byte[] d = new byte[8];

            // The trailing 8 bytes are an opaque byte sequence in Guid and have no byte order, so
            // they are copied without conversion.
            Buffer.BlockCopy(data, offset + 8, d, 0, 8); 

            return new Guid(a, b, c, d);
        }

        /// <summary>
        /// Чтение базового блока типа GUID.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        public static Guid ReadGuid(Stream stream)
        {
            int a = ReadInt32(stream);
            Int16 b = ReadInt16(stream);
            Int16 c = ReadInt16(stream);
            byte[] d = new byte[8];

            // Reading continues until all 8 bytes arrive. If the stream ends early, the trailing
            // bytes stay zero.
            int read = 0;
            while (read < 8)
            {
                int n = stream.Read(d, read, 8 - read);
                if (n <= 0)
                    break;
                read += n;
            }

            return new Guid(a, b, c, d);
        }

        /// <summary>
        /// Запись базового блока типа GUID.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        public static void WriteGuid(Stream stream, Guid value)
        {
            // ToByteArray stores the first three fields little-endian. Reading them back as
            // little-endian and rewriting them as big-endian produces the same layout that
            // ReadGuid expects.
            byte[] tempData = value.ToByteArray();
            WriteInt32(stream, ConverterBinaryLE.ReadInt32(tempData, 0));
            WriteInt16(stream, ConverterBinaryLE.ReadInt16(tempData, 4));
            WriteInt16(stream, ConverterBinaryLE.ReadInt16(tempData, 6));
            // Bytes 8 to 15 of ToByteArray are already in field order, so they are written
            // unchanged.
            stream.Write(tempData, 8, 8);
        }

        /// <summary>
        /// Запись пустых байтов в массив данных.
        /// </summary>
        /// <param name="stream">Поток, с которым производится операция.</param>
        /// <param name="count">Количество записываемых символов.</param>
        public static void WriteEmptyBytes(Stream stream, int count)
        {
            // A count of zero or less writes nothing. Each byte costs one WriteByte call, so large
            // counts go through the stream one byte at a time.
            for (int i = 0; i < count; i++)
                stream.WriteByte(0);
        }

        /// <summary>
        /// Преобразование массива данных в строку.
        /// </summary>
        /// <param name="data">Массив данных с символами.</param>
        public static string ReadString(int[] data)
        {
            // Each int holds one UTF-16 code unit in its low 16 bits. Two bytes are produced per
            // element, and any bits above bit 15 are dropped.
            byte[] tempData = new byte[data.Length * 2];

            for (int i = 0; i < data.Length; i++)
            {
                // The high byte is placed first to match BigEndianUnicode. For example, 0x0041
                // becomes the bytes 0x00 0x41, which decode to "A".
                tempData[i * 2] = (byte)((data[i] & 0xFF00) >> 8);
                tempData[i * 2 + 1] = (byte)(data[i] & 0xFF);
            }

            // An empty array yields an empty string. A surrogate pair needs two consecutive
            // elements to decode into one character.
            return Encoding.BigEndianUnicode.GetString(tempData);
        }

        /// <summary>
        /// Запись строки в поток.
        /// </summary>
        /// <param name="stream">Поток.</param>
        /// <param name="str">Строка.</param>
        public static void WriteString(Stream stream, string str)
        {
            // No length prefix or terminator is written, so the reader must learn the byte count
            // some other way. Each UTF-16 code unit takes 2 bytes, high byte first.
            byte[] tempData = Encoding.BigEndianUnicode.GetBytes(str);
            stream.Write(tempData, 0, tempData.Length);
        }
    }
}
