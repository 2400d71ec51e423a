/*
 * Asks for all Swift configurations. The command value alone identifies the request, so
 * serialization writes and reads nothing.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class GetSwiftConfigurationsRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqGetSwiftConfiguration; }
        }

        public override void Serialize(BinaryWriter writer) { }

        public override void Deserialize(BinaryReader reader) { }
    }
}
