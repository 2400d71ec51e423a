/*
 * Describes one conference participant: the call it belongs to, its channel as system, service and
 * session Guids, its contact and an SSRC value. It can be built from values, from a call and
 * channel, or from a binary stream. Equality covers channel, contact type and id, and SSRC, but
 * not CallId, and GetHashCode uses the same fields.
 */
using System;
using System.IO;

using BelneLin.Objects;
using BelneLin.Common;

namespace CylaVan.Objects.Voice
{
    public class ConferenceMemberInfo : ICallChannelId, ISerializableObject
    {
        private Guid m_callId;
        private Guid m_systemId;
        private Guid m_serviceId;
        private Guid m_sessionId;
        private ContactInfo m_contact;
        private uint m_ssrc;

        public ConferenceMemberInfo(Guid callId, Guid systemId, Guid serviceId, Guid sessionId, ContactInfo contact, uint ssrc)
        {
            m_callId = callId;
            m_sessionId = sessionId;
            m_systemId = systemId;
            m_serviceId = serviceId;
            m_contact = contact;
            m_ssrc = ssrc;
        }

        /// <summary>
        /// Takes CallId from the call and the three channel Guids from the channel. The contact is
        /// stored as given, not copied.
        /// </summary>
        public ConferenceMemberInfo(CallInfo call, ICallChannelId channel, ContactInfo contact, uint ssrc)
            : this(call.ID, channel.SystemId, channel.ServiceId, channel.SessionId, contact, ssrc)
        {
        }

        public ConferenceMemberInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public Guid CallId { get { return m_callId; } }
        public Guid SystemId { get { return m_systemId; } }
        public Guid ServiceId { get { return m_serviceId; } }
        public Guid SessionId { get { return m_sessionId; } }
        public ContactInfo Contact { get { return m_contact; } }
        public uint SSRC { get { return m_ssrc; } }

        /// <summary>
        /// Layout: four raw 16-byte Guids (call, system, service, session), then the contact's own
        /// serialized form, then the SSRC as a UInt32.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_callId.ToByteArray());
            writer.Write(m_systemId.ToByteArray());
            writer.Write(m_serviceId.ToByteArray());
            writer.Write(m_sessionId.ToByteArray());
            m_contact.Serialize(writer);
            writer.Write(m_ssrc);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_callId = new Guid(reader.ReadBytes(16));
            m_systemId = new Guid(reader.ReadBytes(16));
            m_serviceId = new Guid(reader.ReadBytes(16));
            m_sessionId = new Guid(reader.ReadBytes(16));
            m_contact = new ContactInfo(reader);
            m_ssrc = reader.ReadUInt32();
        }

        /// <summary>
        /// Compares only the three channel Guids, so any ICallChannelId, including a CallChannelId,
        /// can match.
        /// </summary>
        public bool EqualsById(ICallChannelId other)
        {
            return SystemId == other.SystemId &&
                ServiceId == other.ServiceId &&
                SessionId == other.SessionId;
        }

        /// <summary>
        /// Two members with different CallId values but the same channel, contact and SSRC are
        /// equal.
        /// </summary>
        public bool Equals(ConferenceMemberInfo other)
        {
            if (other == null)
                return false;

            if (!EqualsById(other))
                return false;

            if (Contact.ContactType != other.Contact.ContactType ||
                Contact.ContactId != other.Contact.ContactId)
                return false;

            if (m_ssrc != other.m_ssrc)
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            ConferenceMemberInfo m = obj as ConferenceMemberInfo;
            if (m != null)
                return Equals(m);
            
            return false;
        }

        /// <summary>
        /// Multiplies each field's hash by 17 and sums them, leaving out CallId as Equals does, so
        /// equal members get equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return SystemId.GetHashCode() * 17 +
                ServiceId.GetHashCode() * 17 +
                SessionId.GetHashCode() * 17 +
                Contact.ContactId.GetHashCode() * 17 +
                Contact.ContactType.GetHashCode() * 17 +
                SSRC.GetHashCode() * 17;
        }
    }
}
