/*
 * Announces a change to a SIP profile, as an action byte followed by the profile's serialized
 * form. Render writes these into a memory buffer and returns the bytes, and the reading
 * constructor reads them back in the same order.
 */
using System.IO;
using CylaVan.Objects.Sip;
using BelneLin.Common;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipProfileChangedEvent
    {
        private ChangeAction m_action;
        private SipProfile m_profile;

        public SipProfileChangedEvent(ChangeAction action, SipProfile profile)
        {
            m_action = action;
            m_profile = profile;
        }

        /// <summary>
        /// Expects the layout Render produces: one action byte, then a profile the SipProfile
        /// constructor can read.
        /// </summary>
        public SipProfileChangedEvent(BinaryReader reader)
        {
            m_action = (ChangeAction)reader.ReadByte();
            m_profile = new SipProfile(reader);
        }

        public ChangeAction Action
        {
            get { return m_action; }
        }

        public SipProfile Profile
        {
            get { return m_profile; }
        }

        public byte[] Render()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write((byte)m_action);
                // Must have a non-null profile, since Serialize is called on it directly.
                m_profile.Serialize(writer);
                // The bytes are taken before the using block disposes the stream.
                return stream.ToArray();
            }
        }
    }
}
