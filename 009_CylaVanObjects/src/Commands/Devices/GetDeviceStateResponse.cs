/*
 * Returns device state entries as an Int32 count followed by each entry's serialized record, read
 * back through the DeviceStateInfo reader constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Devices;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Devices
{
    public class GetDeviceStateResponse : ResponseBase
    {
        private List<DeviceStateInfo> m_states = new List<DeviceStateInfo>();
        /// <summary>
        /// Exposes the list itself with no setter, so callers fill this instance before sending.
        /// </summary>
        public List<DeviceStateInfo> States => m_states;

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_states.Count);
            foreach (DeviceStateInfo g in m_states)
                g.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // Clearing first stops a reused response from accumulating entries across reads.
            m_states.Clear();
            for (int i = 0; i < count; i++)
            {
                m_states.Add(new DeviceStateInfo(reader));
            }
        }
    }
}
