/*
 * Returns custom images as an Int32 count followed by each image's own serialized record, rebuilt
 * through the CustomImage reader constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Map;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.MapObjects
{
    public class GetCustomMapObjectsIconSetResponse : ResponseBase
    {
        List<CustomImage> m_customMapObjects = new List<CustomImage>();
        public List<CustomImage> CustomMapObjects { get { return m_customMapObjects; } set { m_customMapObjects = value; } }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_customMapObjects.Count);
            foreach (CustomImage g in m_customMapObjects)
                g.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Clearing before reading the count keeps a reused response from holding images from
            // an earlier read.
            m_customMapObjects.Clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                m_customMapObjects.Add(new CustomImage(reader));
        }
    }
}
