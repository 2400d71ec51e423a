/*
 * Response listing SMS profiles. It is framed as an Int32 count followed by each profile's
 * serialization.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Profiles.SmsProfiles;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Profiles
{
    public class GetSmsProfilesResponse : ResponseBase
    {
        private List<SmsProfile> m_sp = new List<SmsProfile>();
        public List<SmsProfile> SmsProfiles
        {
            get
            {
                return m_sp;
            }
            set
            {
                m_sp = value;
            }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_sp.Count);
            foreach (var sp in m_sp)
            {
                sp.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            var cnt = reader.ReadInt32();
            // Clearing before refilling means a reused response, or a list handed in through the
            // setter, holds only the profiles just read.
            m_sp.Clear();
            for (var i = 0; i < cnt; i++)
            {
                // Each profile reads its own fields through the SmsProfile reader constructor,
                // once per counted entry.
                m_sp.Add(new SmsProfile(reader));
            }
        }
    }
}
