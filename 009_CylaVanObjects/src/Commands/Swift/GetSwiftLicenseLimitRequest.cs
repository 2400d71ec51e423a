/*
 * Asks for the Swift license limit. The command value alone identifies the request, so no payload
 * bytes are written or read.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class GetSwiftLicenseLimitRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqGetSwiftLicenseLimit; }
        }

        public override void Serialize(BinaryWriter writer) { }

        public override void Deserialize(BinaryReader reader) { }
    }
}
