/*
 * Response listing email profiles. It is framed as an Int32 count followed by each profile's
 * serialization.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Profiles.EmailProfiles;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Profiles
{
    public class GetProfilesResponse : ResponseBase
    {
        private List<EmailProfile> m_ep = new List<EmailProfile>();
        public List<EmailProfile> EmailProfiles 
        {
            get 
            { 
                return m_ep; 
            }
            set
            {
                m_ep = value;
            }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_ep.Count);
            foreach (var ep in m_ep)
            {
                ep.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            var cnt = reader.ReadInt32();
            // Clearing before refilling means a reused response, or a list handed in through the
            // setter, holds only the profiles just read.
            m_ep.Clear();
            for (var i = 0; i < cnt; i++)
            {
                // Each profile reads its own fields through the EmailProfile reader constructor,
                // once per counted entry.
                m_ep.Add(new EmailProfile(reader));
            }
        }
    }
}
