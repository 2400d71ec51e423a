/*
 * Request for the UpdatePolicyRequest command. It sends the full policy descriptor and rebuilds it
 * through PolicyFactory.CreatePolicy on read.
 */
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class UpdatePolicyRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.UpdatePolicyRequest; } }

        public UpdatePolicyRequest()
        {
        }

        public UpdatePolicyRequest(PolicyDescriptorBase policy)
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
