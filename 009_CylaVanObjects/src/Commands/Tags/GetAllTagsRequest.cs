/*
 * Asks for all tags. The command value alone identifies the request, so no payload bytes are
 * written or read.
 */
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class GetAllTagsRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqGetAllTags; }
        }

        public override void Serialize(BinaryWriter writer) { }

        public override void Deserialize(BinaryReader reader) { }
    }
}
