using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using GALVETIX.Lock;
using BelneLin.Common;

namespace BelneLin.Helpers
{
    /// <summary>
    /// Class of Extension methods for primitive and .net classes
    /// </summary>
    public static class ExtensionMethods
    {
        #region ISet
        /// <summary>
        /// Serialize set of ints to BinaryWriter
        /// </summary>
        /// <param name="set">Set to serialize</param>
        /// <param name="writer">BinaryWriter to serialize to</param>
        public static void Serialize(this ISet<int> set, BinaryWriter writer)
        {
            // The count is written first so the reader knows how many items follow; the layout is
            // an int32 count, then each item.
            writer.Write(set.Count);
            foreach (var i in set)
                writer.Write(i);
        }

        /// <summary>
        /// Deserialize set of ints from BinaryReader
        /// </summary>
        /// <param name="set">Set to deserialize</param>
        /// <param name="reader">BinaryReader to deserialize from</param>
        public static void Deserialize(this ISet<int> set, BinaryReader reader)
        {
            // The set is cleared before reading, so the result holds only what was stored, with no
            // merge into existing contents.
            set.Clear();
            // A stored count of zero leaves the set empty; duplicate values in the stream collapse
            // into one set entry.
            int cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++)
                set.Add(reader.ReadInt32());
        }

        /// <summary>
        /// Serialize set of T to BinaryWriter
        /// </summary>
        /// <param name="set">Set to serialize</param>
        /// <param name="writer">BinaryWriter to serialize to</param>
        public static void Serialize<T>(this ISet<T> set, BinaryWriter writer) where T : ISerializableObject
        {
            writer.Write(set.Count);
            foreach (var i in set)
                i.Serialize(writer);
        }

        /// <summary>
        /// Deserialize set of T from BinaryReader
        /// </summary>
        /// <param name="list">Set to deserialize</param>
        /// <param name="reader">BinaryReader to deserialize from</param>
        public static void Deserialize<T>(this ISet<T> list, BinaryReader reader) where T : ISerializableObject, new()
        {
            // Delegates to the overload with a factory so types needing custom construction can
            // share the same count-then-items layout.
            list.Deserialize(reader, r => { var a = new T(); a.Deserialize(r); return a; });
        }

        /// <summary>
        /// Deserialize set of T from BinaryReader
        /// </summary>
        /// <param name="list">Set to deserialize</param>
        /// <param name="reader">BinaryReader to deserialize from</param>
        /// <param name="deserializer">deserialize function to create new instance of object and deserialize it</param>
        public static void Deserialize<T>(this ISet<T> list, BinaryReader reader, Func<BinaryReader,T> deserializer) where T : ISerializableObject
        {
            // Any existing items are dropped before the stored ones are added.
            list.Clear();
            int cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++)
            {
                T a = deserializer(reader);
                list.Add(a);
            }
        }
        #endregion

        #region IList
        /// <summary>
        /// Serialize set of ints to BinaryWriter
        /// </summary>
        /// <param name="list">List to serialize</param>
        /// <param name="writer">BinaryWriter to serialize to</param>
        public static void Serialize(this IList<int> list, BinaryWriter writer)
        {
            // Same layout as the int set: the int32 count, then each int32, so a set and a list
            // written this way read back interchangeably.
            writer.Write(list.Count);
            foreach (var i in list)
                writer.Write(i);
        }

        /// <summary>
        /// Deserialize set of ints from BinaryReader
        /// </summary>
        /// <param name="list">List to deserizalize</param>
        /// <param name="reader">BinaryReader to deserialize from</param>
        public static void Deserialize(this IList<int> list, BinaryReader reader)
        {
            list.Clear();
            int cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++)
                list.Add(reader.ReadInt32());
        }

        /// <summary>
        /// Serialize list of T to BinaryWriter
        /// </summary>
        /// <param name="list">List to serialize</param>
        /// <param name="writer">BinaryWriter to serialize to</param>
        public static void Serialize<T>(this IList<T> list, BinaryWriter writer) where T : ISerializableObject
        {
            writer.Write(list.Count);
            foreach (var i in list)
                i.Serialize(writer);
        }

        /// <summary>
        /// Deserialize list of T from BinaryReader
        /// </summary>
        /// <param name="list">List to deserizalize</param>
        /// <param name="reader">BinaryReader to deserialize from</param>
        public static void Deserialize<T>(this IList<T> list, BinaryReader reader) where T : ISerializableObject, new()
        {
            // Each item is created with the parameterless constructor and then fills itself from
            // the reader.
            list.Deserialize(reader, r => { var a = new T(); a.Deserialize(r); return a; });
        }

        /// <summary>
        /// Deserialize list of T from BinaryReader
        /// </summary>
        /// <param name="list">List to deserizalize</param>
        /// <param name="reader">BinaryReader to deserialize from</param>
        /// <param name="deserializer">deserialize function to create new instance of object and deserialize it</param>
        public static void Deserialize<T>(this IList<T> list, BinaryReader reader, Func<BinaryReader, T> deserializer) where T : ISerializableObject
        {
            list.Clear();
            int cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++)
            {
                T a = deserializer(reader);
                list.Add(a);
            }
        }

        /// <summary>
        /// Serialize set of bytes to BinaryWriter
        /// </summary>
        /// <param name="list">List to serialize</param>
        /// <param name="writer">BinaryWriter to serialize to</param>
        public static void Serialize(this IList<byte> list, BinaryWriter writer)
        {
            // Each byte is written as a single byte after the int32 count, so 3 bytes take 4 + 3 =
            // 7 bytes.
            writer.Write(list.Count);
            foreach (var i in list)
                writer.Write(i);
        }

        /// <summary>
        /// Deserialize set of bytes from BinaryReader
        /// </summary>
        /// <param name="list">List to serialize</param>
        /// <param name="reader">BinaryReader to deserialize from</param>
        public static void Deserialize(this IList<byte> list, BinaryReader reader)
        {
            list.Clear();
            int cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++)
                list.Add(reader.ReadByte());
        }


        /// <summary>
        /// Serialize set of strings to BinaryWriter
        /// </summary>
        /// <param name="list">List to serialize</param>
        /// <param name="writer">BinaryWriter to serialize to</param>
        public static void Serialize(this IList<string> list, BinaryWriter writer)
        {
            // BinaryWriter prefixes each string with its length, so ReadString can read them back
            // in order.
            writer.Write(list.Count);
            foreach (var i in list)
                writer.Write(i);
        }

        /// <summary>
        /// Deserialize set of strings from BinaryReader
        /// </summary>
        /// <param name="list">List to serialize</param>
        /// <param name="reader">BinaryReader to deserialize from</param>
        public static void Deserialize(this IList<string> list, BinaryReader reader)
        {
            list.Clear();
            int cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++)
                list.Add(reader.ReadString());
        }


        /// <summary>
        /// Serialize list of GUIDs to BinaryWriter
        /// </summary>
        /// <param name="list">List to serialize</param>
        /// <param name="writer">BinaryWriter to serialize to</param>
        public static void Serialize(this IList<Guid> list, BinaryWriter writer)
        {
            writer.Write(list.Count);
            foreach (var i in list)
                writer.Write(i.ToByteArray());
        }

        /// <summary>
        /// Deserialize list of GUIDs from BinaryReader
        /// </summary>
        /// <param name="list">List to deserialize</param>
        /// <param name="reader">BinaryReader to deserialize from</param>
        public static void Deserialize(this IList<Guid> list, BinaryReader reader)
        {
            list.Clear();
            int cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++)
                list.Add(new Guid(reader.ReadBytes(16)));
        }

        /// <summary>
        /// Serialize list of days of week to BinaryWriter as a single byte bit mask
        /// </summary>
        /// <param name="list">List to serialize</param>
        /// <param name="writer">BinaryWriter to serialize to</param>
        public static void Serialize(this IList<DayOfWeek> list, BinaryWriter writer)
        {
            // Days are packed into one byte, with bit n set for the day whose enum value is n;
            // Sunday is bit 0 and Saturday bit 6, so Monday plus Friday gives 0x22.
            byte val = 0;
            foreach (var i in list)
                val |= (byte)(1 << (int)i);
            // Order and duplicates in the list are lost: only which days are present survives.
            writer.Write(val);
        }

        /// <summary>
        /// Deserialize list of days of week from a single byte bit mask in BinaryReader
        /// </summary>
        /// <param name="list">List to deserialize</param>
        /// <param name="reader">BinaryReader to deserialize from</param>
        public static void Deserialize(this IList<DayOfWeek> list, BinaryReader reader)
        {
            // The byte is read before clearing, so the list is left untouched if the read throws.
            byte val = reader.ReadByte();
            list.Clear();
            // Days come back in enum order, Sunday first, whatever order they were saved in.
            foreach (DayOfWeek d in Enum.GetValues(typeof(DayOfWeek)))
                if ((val & (byte)(1 << (int)d)) != 0)
                    list.Add(d);
        }

        /// <summary>
        /// Sort days of week starting from Monday (Sunday goes last)
        /// </summary>
        /// <param name="list">List of days to sort</param>
        public static void SortDaysOfWeekFromMonday(this List<DayOfWeek> list)
        {
            // Sunday is pushed after every other day; the remaining days keep their numeric order,
            // giving Monday through Saturday, then Sunday.
            list.Sort((x, y) =>
            {
                if (x == DayOfWeek.Sunday)
                    return 1;
                if (y == DayOfWeek.Sunday)
                    return -1;
                return ((int)x).CompareTo((int)y);
            });
        }
        #endregion

        #region Lists
        /// <summary>
        /// Find index of item in sorted list
        /// </summary>
        /// <typeparam name="K">Type of keys</typeparam>
        /// <typeparam name="V">Type of values</typeparam>
        /// <param name="list">List to find in</param>
        /// <param name="key">Key to find</param>
        /// <returns>Index of item found</returns>
        public static int FindFirstIndexGreaterThanOrEqualTo<K, V>(this SortedList<K, V> list, K key) where K : IComparable<K>
        {
            // An empty list has no index to return, so -1 is returned.
            if (list.Count == 0)
                return -1;

            var comparer = Comparer<K>.Default;
            var lowerBound = 0;
            var upperBound = list.Count - 1;

            while (lowerBound < upperBound)
            {
                // The midpoint is computed this way so lowerBound + upperBound cannot overflow.
                var mid = lowerBound + (upperBound - lowerBound) / 2;

                if (comparer.Compare(list.Keys[mid], key) < 0)
                    lowerBound = mid + 1;
                else
                    upperBound = mid;
            }

            // The search can stop one past the answer, so it steps back when the key there is
            // larger. The result is then the last index whose key is not greater than the
            // requested key, or -1 if all keys are greater.
            if (comparer.Compare(list.Keys[lowerBound], key) > 0)
                lowerBound--;

            return lowerBound;
        }

        /// <summary>
        /// Find item in sorted list using comparison function
        /// </summary>
        /// <typeparam name="K">Type of key</typeparam>
        /// <param name="list">List to find in</param>
        /// <param name="comp">Comparison function</param>
        /// <returns>Index of item or -1 if item not found</returns>
        public static int FindInSortedList<K>(this List<K> list, Func<K, int> comp)
        {
            // The comparison returns a negative value when the item lies before the target, a
            // positive value when it lies after, and zero on a match; the list must be sorted in
            // that sense.
            if (list.Count == 0)
                return -1;

            int start = 0, end = list.Count - 1;

            while (start <= end)
            {
                int mid = start + (end - start) / 2;
                int compResult = comp(list[mid]);

                if (compResult < 0)
                    start = mid + 1;
                else if (compResult > 0)
                    end = mid - 1;
                else
                    return mid;
            }

            // No item compared equal to zero.
            return -1;
        }

        /// <summary>
        /// Find index of item in sorted list using comparison function.
        /// If item not found then find nearest item
        /// </summary>
        /// <typeparam name="K">Type of key</typeparam>
        /// <param name="list">List to find in</param>
        /// <param name="comp">Comparison function</param>
        /// <param name="toLow">Get low nearest item or greater nearest item</param>
        /// <returns>Index of item</returns>
        public static int FindNearestIndexInSortedList<K>(this List<K> list, Func<K, int> comp, bool toLow)
        {
            if (list.Count == 0)
                return -1;

            int start = 0, end = list.Count - 1;

            // The loop stops when the range shrinks to one index or an exact match is found.
            while (start < end)
            {
                int mid = start + (end - start) / 2;
                int compResult = comp(list[mid]);

                if (compResult < 0)
                    start = mid + 1;
                else if (compResult > 0)
                    end = mid - 1;
                else
                {
                    start = mid;
                    break;
                }
            }

            // With toLow, the result steps back to the item just below the target; otherwise it
            // steps forward to the item just above. The result can be -1 or list.Count when the
            // target lies outside the list.
            if (toLow)
            {
                if (comp(list[start]) > 0)
                    start--;
            }
            else
            {
                if (comp(list[start]) < 0)
                    start++;
            }

            return start;
        }
        #endregion

        #region Collection
        /// <summary>
        /// Get collection of values copy from dictionary while object locked
        /// </summary>
        /// <typeparam name="K">Type of keys</typeparam>
        /// <typeparam name="V">Type of values</typeparam>
        /// <param name="source">Dctionary to get values from</param>
        /// <returns>List of copyed values</returns>
        public static List<V> CopyValuesSafely<K, V>(this IDictionary<K, V> source)
        {
            // The dictionary is held locked while its values are copied, so the caller gets a
            // snapshot it can enumerate without the lock.
            using (LockManager.Lock(source))
                return new List<V>(source.Values);
        }
        #endregion

        #region Enumerable
        /// <summary>
        /// Aggregate IEnumerable to string
        /// </summary>
        /// <param name="en">IEnumerable to aggregate</param>
        /// <param name="separator">Separatoe for items</param>
        /// <returns>Aggregated string</returns>
        public static string AggregateToString(this IEnumerable en, char separator = ',')
        {
            StringBuilder sb = new StringBuilder();

            foreach (var item in en)
                sb.Append(item.ToString() + separator);

            // Trim removes the separator from both ends, so an item's own leading or trailing
            // separator characters are also stripped.
            return sb.ToString().Trim(separator);
        }

        /// <summary>
        /// Aggregate IEnumerable to string
        /// </summary>
        /// <param name="en">IEnumerable to aggregate</param>
        /// <param name="separator">Separatoe for items</param>
        /// <returns>Aggregated string</returns>
        public static string AggregateToString(this IEnumerable en, string separator)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var item in en)
                sb.Append(item?.ToString() + separator);

            // Every character of the separator is trimmed individually from both ends, not only
            // the exact separator sequence.
            return sb.ToString().Trim(separator.ToCharArray());
        }

        /// <summary>
        /// Aggregate IEnumerable to string with quotes (used for sql queries creation)
        /// </summary>
        /// <param name="en">IEnumerable to aggregate</param>
        /// <param name="separator">Separator for items</param>
        /// <returns>Aggregated string</returns>
        public static string AggregateToStringWithQuotes(this IEnumerable en, string separator)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var item in en)
                sb.Append($"'{item?.ToString().Replace("'", "''")}'{separator}");

            // Only the end is trimmed here, so the opening quote of the first item is kept.
            return sb.ToString().TrimEnd(separator.ToCharArray());
        }
        #endregion

        #region String
        public static IEnumerable<int> ParseStringToIntList(this string str, char separator = ',')
        {
            var items = str.Split(separator);
            // Pieces that are not valid integers, including empty ones from doubled separators,
            // are skipped silently; "1,,x,3" yields 1 and 3.
            foreach (var item in items)
                if (int.TryParse(item, out int val))
                    yield return val;
        }
        #endregion

        /// <summary>
        /// Calculate symmertic difference between 2 collections (collection of items from the 1st 
        /// collection that are not in the 2nd and collection of items from the 2nd
        /// list that are not in the 1st)
        /// </summary>
        /// <typeparam name="TSource">Type of sources</typeparam>
        /// <param name="first">1st collection</param>
        /// <param name="second">2nd collection</param>
        /// <param name="comparer">Comparer of items</param>
        /// <returns>Resulted symmetric difference collection</returns>
        public static IEnumerable<TSource> Difference<TSource>(this IEnumerable<TSource> first,
                                           IEnumerable<TSource> second,
                                           IEqualityComparer<TSource> comparer = null)
        {
            // Both differences are lazy, so the sources are enumerated when the result is, and
            // with a null comparer the default equality comparer is used.
            var firstDiff = first.Except(second, comparer);
            var secondDiff = second.Except(first, comparer);

            return firstDiff.Concat(secondDiff);
        }

        /// <summary>
        /// Check if data record has <paramref name="columnName"/> column
        /// </summary>
        /// <param name="dr">Data record to check</param>
        /// <param name="columnName">Column name to check</param>
        /// <returns>True if <paramref name="columnName"/> existed false otherwise</returns>
        public static bool HasColumn(this IDataRecord dr, string columnName)
        {
            for (int i = 0; i < dr.FieldCount; i++)
                if (dr.GetName(i).Equals(columnName, StringComparison.InvariantCultureIgnoreCase))
                    return true;

            return false;
        }

        /// <summary>
        /// Write image to binary writer
        /// </summary>
        /// <param name="writer">Writer to write image to</param>
        /// <param name="image">Image to write</param>
        public static void Write(this BinaryWriter writer, System.Drawing.Image image)
        {
            var imageBytes = image.GetImageBytes();
            // The byte length is written first so ReadImage knows how many bytes belong to the
            // image.
            writer.Write(imageBytes.Length);
            writer.Write(imageBytes);
        }

        /// <summary>
        /// Read image from binary reader
        /// </summary>
        /// <param name="reader">Reader to read image from</param>
        /// <returns>Image read</returns>
        public static System.Drawing.Image ReadImage(this BinaryReader reader)
        {
            int len = reader.ReadInt32();
            // Reads exactly the length written by Write; a truncated stream yields fewer bytes
            // than len.
            return ImageHelper.CreateFromByteArray(reader.ReadBytes(len));
        }
    }
}
