/*
 * Returns SIP profiles as a UInt16 count followed by each profile's own serialized form. Profiles
 * are rebuilt through the SipProfile constructor that takes a reader.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Sip;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipGetProfilesResponse : ResponseBase
    {
        private List<SipProfile> m_profiles = new List<SipProfile>();

        public List<SipProfile> Profiles
        {
            get { return m_profiles; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            // The count is cast to ushort, so the list must hold no more than 65535 profiles.
            writer.Write((ushort)m_profiles.Count);
            foreach (SipProfile profile in m_profiles)
            {
                profile.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Cleared first so that deserializing into a used instance replaces the old entries
            // instead of appending to them.
            m_profiles.Clear();
            int count = reader.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                m_profiles.Add(new SipProfile(reader));
            }
        }
    }
}
