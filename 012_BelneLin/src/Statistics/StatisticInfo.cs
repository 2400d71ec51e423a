/*
 * Collects the statistics of several services, keyed by their master Guid. It writes them as a
 * count followed by each service's own block, in ascending Guid order. It takes no lock of its
 * own; each service locks itself while it is written or read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Common;

namespace BelneLin.Statistics
{
    public class StatisticInfo : ISerializableObject
    {
        private SortedList<Guid, ServiceStatisticInfo> m_services = new SortedList<Guid, ServiceStatisticInfo>();

        public SortedList<Guid, ServiceStatisticInfo> Services { get { return m_services; } }

        #region ISerializableObject implementation

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_services.Count);
            foreach (ServiceStatisticInfo statistic in m_services.Values)
            {
                statistic.Serialize(writer);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            Int32 statisticsCount = reader.ReadInt32();
            // Existing entries are dropped first, and a repeated Guid in the stream makes Add
            // throw ArgumentException.
            m_services.Clear();
            for (Int32 serviceIndex = 0; serviceIndex < statisticsCount; ++serviceIndex)
            {
                ServiceStatisticInfo serviceStat = new ServiceStatisticInfo(reader);
                m_services.Add(serviceStat.MasterId, serviceStat);
            }
        }

        #endregion
    }
}
