/*
 * Request to test a policy's parameters. It sends a policy descriptor and rebuilds it on read
 * through PolicyFactory.CreatePolicy.
 */
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class TestPolicyParamsRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.TestPolicyParams;

        public TestPolicyParamsRequest()
        {
        }

        public TestPolicyParamsRequest(PolicyDescriptorBase policy)
        {
            Policy = policy;
        }
        
        public PolicyDescriptorBase Policy { get; set; }
        
        public override void Serialize(BinaryWriter writer)
        {
            // Policy must be set before serializing. The parameterless constructor leaves it null.
            Policy.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Policy = PolicyFactory.CreatePolicy(reader);
        }
    }
}
