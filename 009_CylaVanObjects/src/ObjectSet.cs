/*
 * An ObjectBase that carries other serializable objects. It writes the base fields, a UInt16
 * count, and then for each object an Int32 ObjectType tag followed by that object's own data.
 * Reading goes through the base fields and the count, then asks an IObjectFactory to create each
 * object from the reader.
 */
using CylaVan.Objects.Serialization;
using BelneLin.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CylaVan.Objects
{
  public class ObjectSet : ObjectBase
  {
    List<ISerializableObjectExt> m_objects = new List<ISerializableObjectExt>();
    public ObjectSet()
    {
    }
    public ObjectSet(params ISerializableObjectExt[] objects)
    {
      // Null entries are filtered out, and a null params array yields an empty set.
      if (objects != null)
        Objects.AddRange(objects.Where(o => o != null));
    }
    public ObjectSet(IObjectFactory factory, BinaryReader reader)
    {
      Deserialize(reader, factory);
    }
    public override ObjectType ObjectType => ObjectType.ObjectSet;
    public List<ISerializableObjectExt> Objects => m_objects;
    public override void Serialize(BinaryWriter writer)
    {
      base.Serialize(writer);

      // The count is cast to ushort, so 65,536 objects would be written as a count of 0.
      writer.Write((ushort)m_objects.Count);
      foreach (var item in m_objects)
      {
        writer.Write((int)item.ObjectType);
        item.Serialize(writer);
      }
    }
    public override void Deserialize(BinaryReader reader)
    {
      // The override with no factory argument uses ObjectDeserializer.Instance.
      Deserialize(reader, ObjectDeserializer.Instance);
    }
    public void Deserialize(BinaryReader reader, IObjectFactory factory)
    {
      base.Deserialize(reader);

      var count = reader.ReadUInt16();
      for (var i = 0; i < count; ++i)
      {
        // Results that are null or not ISerializableObjectExt are skipped, so the list can end up
        // shorter than the count. Existing entries are not cleared before reading.
        var obj = factory.CreateObject(reader) as ISerializableObjectExt;
        if (obj != null)
          m_objects.Add(obj);
      }
    }
  }
}
