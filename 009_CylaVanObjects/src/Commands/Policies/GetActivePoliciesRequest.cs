/*
 * Request for the GetActivePolicies command with an empty payload. Both of its serialization
 * methods do nothing.
 */
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class GetActivePoliciesRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.GetActivePolicies; } }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
