/*
 * Response listing active policy entries. It is framed as an Int32 count followed by each
 * ActivePolicyInfo's serialization.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class GetActivePoliciesResponse : ResponseBase
    {
        private List<ActivePolicyInfo> m_policies = new List<ActivePolicyInfo>();
        public List<ActivePolicyInfo> ActivePolicies
        {
            get 
            { 
                return m_policies; 
            }
            set
            {
                m_policies = value;
            }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_policies.Count);
            foreach (var passConfig in m_policies)
            {
                passConfig.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Clearing first means a reused response, or a list assigned through the setter, ends
            // up holding only the entries just read.
            m_policies.Clear();
            var cnt = reader.ReadInt32();
            for (var i = 0; i < cnt; i++)
            {
                // Each entry is built by the ActivePolicyInfo reader constructor, once per counted
                // entry.
                m_policies.Add(new ActivePolicyInfo(reader));
            }
        }
    }
}
