/*
 * Returns active device lists as an Int32 count followed by each list's own serialized record, for
 * example 2 and then two records.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Devices;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Devices
{
    public class GetDeviceActiveListsResponse : ResponseBase
    {
        List<DeviceActiveList> m_lists = new List<DeviceActiveList>();
        public List<DeviceActiveList> Lists
        {
            get { return m_lists; }
            set { m_lists = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_lists.Count);
            foreach (DeviceActiveList list in m_lists)
                list.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // Clearing first keeps a reused response from appending to lists left from an earlier
            // read.
            m_lists.Clear();
            for (int i = 0; i < count; i++)
            {
                // Each element is built by the DeviceActiveList reader constructor, which must
                // consume exactly the bytes its Serialize wrote or the following records are
                // misread.
                m_lists.Add(new DeviceActiveList(reader));
            }
        }
    }
}
