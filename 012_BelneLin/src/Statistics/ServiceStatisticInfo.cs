/*
 * Keeps, for one service identified by a Guid, the time counting started and a set of packet
 * counters keyed by counter id. Reset, registration, counting and both serialization methods take
 * LockManager's lock on this instance. The binary layout is the 16 Guid bytes, then the start
 * time, the counter count, and each counter in ascending id order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GALVETIX.Lock;
using BelneLin.Common;
using GALVETIX.Time;

namespace BelneLin.Statistics
{
    /// <summary>
    /// Информация о статистике службы
    /// </summary>
    public class ServiceStatisticInfo : ISerializableObject
    {
        private Guid m_masterId;
        /// <summary>
        /// Set on creation, including in the reader constructor, where Deserialize then overwrites
        /// it.
        /// </summary>
        private DateTimeEx m_startTime = DateTimeEx.Now;
        private SortedList<int, IPPacketCounter> m_ipPacketCounters = new SortedList<int, IPPacketCounter>();

        public ServiceStatisticInfo(Guid masterId)
        {
            m_masterId = masterId;
        }

        public ServiceStatisticInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public Guid MasterId { get { return m_masterId; } }
        public DateTimeEx StartTime { get { return m_startTime; } }
        public SortedList<int, IPPacketCounter> IPPacketCounters { get { return m_ipPacketCounters; } }

        public void Reset()
        {
            using (LockManager.Lock(this))
            {
                // Counters are zeroed in place rather than removed, so registered ids stay
                // registered.
                foreach (IPPacketCounter counter in m_ipPacketCounters.Values)
                {
                    counter.Reset();
                }
                m_startTime = DateTimeEx.Now;
            }
        }

        public void RegisterCounter(int counterId)
        {
            using (LockManager.Lock(this))
            {
                // Registering an existing id is ignored and keeps its current counts.
                if (!m_ipPacketCounters.ContainsKey(counterId))
                {
                    m_ipPacketCounters.Add(counterId, new IPPacketCounter(counterId));
                }
            }
        }

        public void UnregisterCounter(int counterId)
        {
            using (LockManager.Lock(this))
            {
                // Removing an id that is not registered does nothing.
                m_ipPacketCounters.Remove(counterId);
            }
        }

        public void IncrementIPPacketCounter(int counterId, bool received, bool sent, bool rejected)
        {
            using (LockManager.Lock(this))
            {
                IPPacketCounter counter;
                // Counts for an id that was never registered are dropped without error.
                if (m_ipPacketCounters.TryGetValue(counterId, out counter))
                {
                    counter.Increment(received, sent, rejected);
                }
            }
        }

        #region ISerializableObject impelementation

        public void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                writer.Write(m_masterId.ToByteArray());
                writer.Write(m_startTime);

                writer.Write(m_ipPacketCounters.Count);
                foreach (IPPacketCounter counter in m_ipPacketCounters.Values)
                {
                    counter.Serialize(writer);
                }
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                m_masterId = new Guid(reader.ReadBytes(16));
                m_startTime = reader.ReadDateTimeEx(false);

                Int32 countersCount = reader.ReadInt32();
                // Cleared first, so the result holds only what the stream contains. Two counters
                // with the same id in the stream make Add throw ArgumentException.
                m_ipPacketCounters.Clear();
                for (Int32 counterIndex = 0; counterIndex < countersCount; ++counterIndex)
                {
                    IPPacketCounter counter = new IPPacketCounter(reader);
                    m_ipPacketCounters.Add(counter.Id, counter);
                }
            }
        }

        #endregion
    }
}
