/*
 * Identifies a call channel by three Guids (system, service and session), which can be built from
 * values, copied from any ICallChannelId, or read from a binary stream. Serialize and Deserialize
 * use the same fixed 48-byte layout of three raw Guids. EqualsById compares the three Guids one by
 * one.
 */
using System;
using System.IO;

using BelneLin.Common;

namespace CylaVan.Objects.Voice
{
    public class CallChannelId : ICallChannelId, ISerializableObject
    {
        private Guid m_systemId = Guid.Empty;
        private Guid m_serviceId = Guid.Empty;
        private Guid m_sessionId = Guid.Empty;
        
        public CallChannelId(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public CallChannelId(Guid systemId, Guid serviceId, Guid sessionId)
        {
            m_sessionId = sessionId;
            m_systemId = systemId;
            m_serviceId = serviceId;
        }

        public CallChannelId(ICallChannelId source)
        {
            Update(source);
        }

        public Guid SystemId { get { return m_systemId; } }
        public Guid ServiceId { get { return m_serviceId; } }
        public Guid SessionId { get { return m_sessionId; } }

        /// <summary>
        /// Writes system, service and session as 16 bytes each, in the order Deserialize reads them
        /// back.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_systemId.ToByteArray());
            writer.Write(m_serviceId.ToByteArray());
            writer.Write(m_sessionId.ToByteArray());
        }

        public void Deserialize(BinaryReader reader)
        {
            // ReadBytes returns a shorter array at end of stream, and the Guid constructor then
            // throws, so a truncated record fails here instead of giving a partial id.
            m_systemId = new Guid(reader.ReadBytes(16));
            m_serviceId = new Guid(reader.ReadBytes(16));
            m_sessionId = new Guid(reader.ReadBytes(16));
        }

        public void Update(ICallChannelId source)
        {
            m_systemId = source.SystemId;
            m_serviceId = source.ServiceId;
            m_sessionId = source.SessionId;
        }

        public bool EqualsById(ICallChannelId other)
        {
            return SystemId == other.SystemId &&
                ServiceId == other.ServiceId &&
                SessionId == other.SessionId;
        }
    }
}
