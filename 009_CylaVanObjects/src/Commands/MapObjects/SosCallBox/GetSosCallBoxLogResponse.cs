/*
 * Returns call box log entries; Serialize hands the whole list to a writer extension while
 * Deserialize reads an Int32 count and builds each entry with BaseSosCallBox.Create, so that
 * extension must write the count first.
 */
using CylaVan.Objects.Map.SosCallBox;
using BelneLin.Network;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Commands.MapObjects.SosCallBox
{
    public class GetSosCallBoxLogResponse : ResponseBase
    {
        List<BaseSosCallBox> m_Log = new List<BaseSosCallBox>();
        public List<BaseSosCallBox> Log { get => m_Log; set => m_Log = value; }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_Log);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            m_Log.Clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                m_Log.Add(BaseSosCallBox.Create(reader));
        }
    }
}
