/*
 * Response listing policy descriptors. It is written as an Int32 count followed by each
 * descriptor's serialization, and read back through PolicyFactory.CreatePolicy.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class GetPoliciesResponse : ResponseBase
    {
        private List<PolicyDescriptorBase> m_policies = new List<PolicyDescriptorBase>();
        public List<PolicyDescriptorBase> Policies 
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

        /// <summary>
        /// The list is not cleared here, so the entries read are appended to whatever it already
        /// holds.
        /// </summary>
        protected override void OnDeserialize(BinaryReader reader)
        {
            var cnt = reader.ReadInt32();
            for (var i = 0; i < cnt; i++)
            {
                var pd = PolicyFactory.CreatePolicy(reader);
                // A null from the factory skips that slot, so the list can end up shorter than the
                // count read. For example, a count of 3 with one null result gives two entries.
                if(pd == null)
                    continue;
                m_policies.Add(pd);
            }
        }
    }
}
