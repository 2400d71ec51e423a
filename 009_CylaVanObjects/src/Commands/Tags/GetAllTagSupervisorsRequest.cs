/*
 * Asks for all tag supervisors. The command value alone identifies the request, so both
 * serialization methods are empty.
 */
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class GetAllTagSupervisorsRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqGetAllTagSupervisors; }
        }

        public override void Serialize(BinaryWriter writer) { }

        public override void Deserialize(BinaryReader reader) { }
    }
}
