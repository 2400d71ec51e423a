/*
 * Counts received, sent and rejected packets for one integer id. Each counter is stored as four
 * consecutive Int32s, 16 bytes in the order id, received, sent, rejected, and Serialize and
 * Deserialize must keep that order.
 */
using System;
using System.IO;
using BelneLin.Common;

namespace BelneLin.Statistics
{
    public class IPPacketCounter : ISerializableObject
    {
        private Int32 m_id;
        private Int32 m_received;
        private Int32 m_sent;
        private Int32 m_rejected;

        public IPPacketCounter(Int32 id)
        {
            m_id = id;
        }

        public IPPacketCounter(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public Int32 Id { get { return m_id; } }
        public Int32 Received { get { return m_received; } }
        public Int32 Sent { get { return m_sent; } }
        public Int32 Rejected { get { return m_rejected; } }

        public void Reset()
        {
            // The id is kept; only the three counts return to zero.
            m_received = 0;
            m_sent = 0;
            m_rejected = 0;
        }

        public void Increment(bool received, bool sent, bool rejected)
        {
            // Each flag is applied on its own, so one call can raise any number of the three
            // counts, including none.
            if (received) m_received++;
            if (sent) m_sent++;
            if (rejected) m_rejected++;
        }

        #region ISerializableObject impelementation

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_id);
            writer.Write(m_received);
            writer.Write(m_sent);
            writer.Write(m_rejected);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_id = reader.ReadInt32();
            m_received = reader.ReadInt32();
            m_sent = reader.ReadInt32();
            m_rejected = reader.ReadInt32();
        }

        #endregion
    }
}
