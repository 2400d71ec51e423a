/*
 * Returns SIP registrations as a UInt16 count followed by each registration's serialized form. On
 * read, the list is cleared and each entry is rebuilt in order.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Sip;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipGetRegistrationResponse : ResponseBase
    {
        private List<SipRegistrationInfo> m_registrations = new List<SipRegistrationInfo>();

        public List<SipRegistrationInfo> Registrations
        {
            get { return m_registrations; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            // The cast means at most 65535 registrations can be described.
            writer.Write((ushort)m_registrations.Count);
            foreach (SipRegistrationInfo registration in m_registrations)
            {
                registration.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Cleared so that a reused response holds only the entries just read.
            m_registrations.Clear();
            int count = reader.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                // Each entry is created empty and then filled by its own Deserialize, which must
                // consume exactly what its Serialize wrote, so the next entry starts at the right
                // byte.
                SipRegistrationInfo registration = new SipRegistrationInfo();
                registration.Deserialize(reader);
                m_registrations.Add(registration);
            }
        }
    }
}
