/*
 * Requests the server state. Serialize and Deserialize are empty, so the request is recognised by
 * its Command value alone.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Server
{
    public class ServerStateRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ServerState; }
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
