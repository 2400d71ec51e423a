/*
 * Requests the request-to-talk configuration. Its payload is empty in both directions, and the
 * Command value identifies it.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.ServerConfig
{
    public class GetRequestToTalkConfigRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.GetRequestToTalkConfig; }
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
