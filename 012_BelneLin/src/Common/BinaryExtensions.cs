using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace BelneLin.Common
{
    /// <summary>
    /// Binary forms of small values, and comparing and copying of objects.
    /// </summary>
    public static class BinaryExtensions
    {
        /// <summary>The next byte without reading it, or -1 at the end of the stream.</summary>
        public static int PeekByte(this BinaryReader reader)
        {
            Stream stream = reader.BaseStream;
            if (!stream.CanSeek)
                return reader.PeekChar();
            if (stream.Position >= stream.Length)
                return -1;
            int value = stream.ReadByte();
            stream.Position--;
            return value;
        }

        /// <summary>A time span as its ticks.</summary>
        public static long SerializeBinary(this TimeSpan value) => value.Ticks;

        public static TimeSpan ReadTimeSpanBinary(this BinaryReader reader) => new TimeSpan(reader.ReadInt64());

        /// <summary>Int32 count, then the items.</summary>
        public static void Serialize(this List<int> list, BinaryWriter writer)
        {
            writer.Write(list.Count);
            foreach (int item in list)
                writer.Write(item);
        }

        /// <summary>Replaces the items with those written by Serialize.</summary>
        public static void Deserialize(this List<int> list, BinaryReader reader)
        {
            list.Clear();
            for (int count = reader.ReadInt32(); count > 0; count--)
                list.Add(reader.ReadInt32());
        }

        /// <summary>Both null, or equal items in the same order.</summary>
        public static bool EqualsByValues<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            if (ReferenceEquals(first, second)) return true;
            if (first == null || second == null) return false;
            return first.SequenceEqual(second);
        }

        /// <summary>Copies every public property that can be read and written from source.</summary>
        public static void UpdateProperties<T>(this T target, T source)
        {
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(target, property.GetValue(source));
            }
        }
    }
}
