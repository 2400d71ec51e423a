/*
 * Response carrying the list of mobile client profiles. It is framed as an Int32 count followed by
 * each profile's serialization, and reading rebuilds the list in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Profiles.MobileClientProfiles;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.MobileClient
{
    public class GetMobileClientConfigResponse : ResponseBase
    {
        private List<MobileClientProfile> m_config = new List<MobileClientProfile>();
        public List<MobileClientProfile> Profiles
        {
            get
            {
                return m_config;
            }
            set
            {
                // The setter replaces the backing list. OnDeserialize then clears and refills
                // whichever list is current, so a list assigned here and shared with other code is
                // changed by a read.
                m_config = value;
            }
        }
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_config.Count);
            foreach (var value in m_config)
            {
                value.Serialize(writer);
            }
        }
        protected override void OnDeserialize(BinaryReader reader)
        {
            m_config.Clear();
            var count = reader.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                // Each profile reads its own fields through its reader constructor, once per
                // counted entry.
                m_config.Add(new MobileClientProfile(reader));
            }
        }
    }
}
