/*
 * Requests the server status and has no payload. Serialize writes nothing and Deserialize reads
 * nothing, so the Command value is all that sets it apart.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Server
{
    public class GetServerStatusRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.GetServerStatus; }
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
