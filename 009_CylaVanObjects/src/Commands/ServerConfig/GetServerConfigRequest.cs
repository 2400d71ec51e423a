/*
 * Requests the server configuration. Nothing is written or read, and the Command value identifies
 * it.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.ServerConfig
{
    public class GetServerConfigRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.GetServerConfig; }
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
