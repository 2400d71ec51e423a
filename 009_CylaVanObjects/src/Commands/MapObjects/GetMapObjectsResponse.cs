/*
 * Returns map objects of mixed concrete types as an Int32 count followed, for each object, by its
 * ObjectType as an Int32 and then its own data.
 */
using System.Collections.Generic;
using System.IO;
using System;
using BelneLin.Network;
using CylaVan.Objects.Map;

namespace CylaVan.Objects.Commands.MapObjects
{
    public class GetMapObjectsResponse : ResponseBase
    {
        List<BaseMapObject> m_objects = new List<BaseMapObject>();
        public List<BaseMapObject> Objects { get { return m_objects; } set { m_objects = value; } }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_objects.Count);
            foreach (BaseMapObject g in m_objects)
            {
                // The type number precedes each object's data; on reading, Factory.CreateObject
                // receives the reader positioned at that number and its result is cast back to
                // BaseMapObject.
                writer.Write((int)g.ObjectType);
                g.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            m_objects.Clear();

            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                m_objects.Add((BaseMapObject)Factory.CreateObject(reader));
        }

    }
}
