/*
 * Extension methods give BinaryWriter and BinaryReader a length-prefixed format for lists, sets
 * and nullable ints. Each collection is written as an Int32 count followed by every element in
 * BinaryWriter's own encoding. Each Write overload has a Read method that must be called in the
 * same position with the same element type, because the stream carries no type or end markers.
 * Writing a null collection throws ArgumentNullException. Reading past the end of the stream
 * throws EndOfStreamException.
 */
using BelneLin.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CylaVan.Objects
{
  public static class IOExtensions
  {
    /// <summary>Writes the date in the binary form ReadDateTimeEx reads.</summary>
    public static void Write(this GALVETIX.Time.DateTimeEx date, BinaryWriter writer) => GALVETIX.Time.DateTimeExExtensions.Write(writer, date);

    public static void Write(this BinaryWriter writer, IList<int> collection)
    {
      if (collection == null)
        throw new ArgumentNullException(nameof(collection));

      // The Int32 count is what ReadListOfInt32 reads first.
      writer.Write(collection.Count());

      foreach (var value in collection)
      {
        writer.Write(value);
      }
    }

    public static void Write(this BinaryWriter writer, IList<byte> collection)
    {
      if (collection == null)
        throw new ArgumentNullException(nameof(collection));

      writer.Write(collection.Count());

      foreach (var value in collection)
      {
        // Each element takes one byte, so a three-byte list occupies 4 + 3 = 7 bytes.
        writer.Write(value);
      }
    }

    public static void Write(this BinaryWriter writer, IList<short> collection)
    {
      if (collection == null)
        throw new ArgumentNullException(nameof(collection));

      writer.Write(collection.Count());

      foreach (var value in collection)
      {
        // Each element takes two bytes and is read back by ReadListOfShort.
        writer.Write(value);
      }
    }

    public static void Write(this BinaryWriter writer, IList<string> collection)
    {
      if (collection == null)
        throw new ArgumentNullException(nameof(collection));

      writer.Write(collection.Count);

      foreach (var value in collection)
      {
        // Each string gets its own length prefix, and a null element throws.
        writer.Write(value);
      }
    }

    public static void Write(this BinaryWriter writer, HashSet<int> hashSet)
    {
      if (hashSet == null)
        throw new ArgumentNullException(nameof(hashSet));

      writer.Write(hashSet.Count);

      // Elements are written in the set's enumeration order. ReadHashSetOfInt rebuilds a set, so
      // that order is not preserved on read.
      foreach (var value in hashSet)
      {
        writer.Write(value);
      }
    }

    public static void Write(this BinaryWriter writer, int? value)
    {
      // Writes a flag byte, then the value only when present: null takes 1 byte and 7 takes 1 + 4
      // = 5 bytes.
      writer.Write(value.HasValue);

      if (value.HasValue)
        writer.Write(value.Value);
    }

    public static List<int> ReadListOfInt32(this BinaryReader reader)
    {
      var listOfIntergets = new List<int>();

      // A zero or negative count leaves the loop unrun and returns an empty list.
      int count = reader.ReadInt32();

      for (int i = 0; i < count; i++)
      {
        listOfIntergets.Add(reader.ReadInt32());
      }

      return listOfIntergets;
    }

    public static List<byte> ReadListOfByte(this BinaryReader reader)
    {
      var listOfBytes = new List<byte>();

      int count = reader.ReadInt32();

      for (int i = 0; i < count; i++)
      {
        listOfBytes.Add(reader.ReadByte());
      }

      return listOfBytes;
    }

    public static List<short> ReadListOfShort(this BinaryReader reader)
    {
      var listOfShorts = new List<short>();

      int count = reader.ReadInt32();

      for (int i = 0; i < count; i++)
      {
        listOfShorts.Add(reader.ReadInt16());
      }

      return listOfShorts;
    }

    public static List<string> ReadListOfString(this BinaryReader reader)
    {
      var listOfStrings = new List<string>();

      int count = reader.ReadInt32();

      for (int i = 0; i < count; i++)
      {
        listOfStrings.Add(reader.ReadString());
      }

      return listOfStrings;
    }

    public static HashSet<int> ReadHashSetOfInt(this BinaryReader reader)
    {
      var hashSetOfIntergers = new HashSet<int>();

      int count = reader.ReadInt32();

      for (int i = 0; i < count; i++)
      {
        // Duplicate values in the stream collapse, so the set can hold fewer items than the count.
        hashSetOfIntergers.Add(reader.ReadInt32());
      }

      return hashSetOfIntergers;
    }

    public static int? ReadNullableInt32(this BinaryReader reader)
    {
      // Reads the flag written by Write(int?) and reads the four value bytes only when it is true.
      return reader.ReadBoolean() ? (int?)reader.ReadInt32() : null;
    }

    /// <summary>
    /// No type tag is written, so the reader must know T. Each item writes its own fields after the
    /// Int32 count.
    /// </summary>
    public static void Write<T>(this BinaryWriter writer, IList<T> collection)
      where T : ISerializableObject
    {
      if (collection == null)
        throw new ArgumentNullException(nameof(collection));

      writer.Write(collection.Count);

      foreach (var obj in collection)
      {
        obj.Serialize(writer);
      }
    }

    /// <summary>
    /// T needs a parameterless constructor. The loop runs count times: for a count of 3 it passes
    /// with 2, 1 and 0, and for zero or a negative count it never runs.
    /// </summary>
    public static List<T> ReadListOfItems<T>(this BinaryReader reader)
      where T : ISerializableObject, new()
    {
      var listOfItems = new List<T>();

      var count = reader.ReadInt32();

      while (--count >= 0)
      {
        var item = new T();

        item.Deserialize(reader);

        listOfItems.Add(item);
      }

      return listOfItems;
    }
  }
}
