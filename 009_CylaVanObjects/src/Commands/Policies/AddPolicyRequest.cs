/*
 * Request to add a policy, whose payload is the policy descriptor's own serialization. Reading
 * goes through PolicyFactory.CreatePolicy, so the descriptor's Serialize output must be what that
 * factory consumes.
 */
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class AddPolicyRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.AddPolicyRequest; } }

        public AddPolicyRequest()
        {
        }

        public AddPolicyRequest(PolicyDescriptorBase policy)
        {
            m_policy = policy;
        }

        private PolicyDescriptorBase m_policy;

        public PolicyDescriptorBase Policy
        {
            get { return m_policy; }
            set { m_policy = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            // m_policy must be set before serializing, either by the constructor or the Policy
            // setter. The parameterless constructor leaves it null.
            m_policy.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_policy = PolicyFactory.CreatePolicy(reader);
        }

    }
}
