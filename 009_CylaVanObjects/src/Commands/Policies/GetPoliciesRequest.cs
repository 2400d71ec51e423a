/*
 * Request for the GetPolicies command. It has no payload, so its serialization methods write and
 * read nothing.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class GetPoliciesRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.GetPolicies; } }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
