/*
 * Serializes a list of MmfRecord into one byte array: a 4-byte record count, then each record's
 * packed bytes, each preceded by its own 4-byte length. GetComplexBytes sizes the buffer first,
 * then the InjectBytes overloads copy the pieces in at computed offsets.
 */
using System;
using System.Collections.Generic;

namespace GALVETIX.Common.Mmf
{
    public static class ListExtension
    {
        public static byte[] GetComplexBytes(this List<MmfRecord> list)
        {
            // Starts at 4 for the count. Each record then adds 4 for its length prefix plus its
            // packed size, so two records packing to 10 and 6 bytes give 4 + 14 + 10 = 28.
            int capacity = 4;
            var storage = new List<byte[]>();
            foreach (var rec in list)
            {
                var bytes = rec.Pack();
                storage.Add(bytes);
                capacity = capacity + 4 + bytes.Length;
            }

            var result = new byte[capacity];

            var countBytes = BitConverter.GetBytes(list.Count);

            InjectBytes(result, countBytes, 0);
            InjectBytes(result, storage, 4);
            return result;
        }

        /// <summary>
        /// Copies injectionPart into value starting at startPosition, and throws instead of writing
        /// partially when the part would run past the end.
        /// </summary>
        public static void InjectBytes(this byte[] value, byte[] injectionPart, int startPosition)
        {
            if (value == null || injectionPart == null)
            {
                throw new NullReferenceException();
            }

            if (injectionPart.Length > value.Length)
            {
                throw new Exception("To huge injection");
            }

            if (injectionPart.Length + startPosition > value.Length)
            {
                throw new Exception("Cannot inject here!");
            }

            for (int i = 0; i < injectionPart.Length; i++)
            {
                value[i + startPosition] = injectionPart[i];
            }
        }

        public static void InjectBytes(this byte[] value, List<byte[]> injectionList, int startPosition)
        {
            var localStart = startPosition;
            foreach (var item in injectionList)
            {
                // Writes each item's length before the item and then moves past both, so items sit
                // back to back in list order.
                InjectBytes(value, BitConverter.GetBytes(item.Length), localStart);
                InjectBytes(value, item, localStart + 4);
                localStart = localStart + item.Length + 4;
            }
        }
    }
}
