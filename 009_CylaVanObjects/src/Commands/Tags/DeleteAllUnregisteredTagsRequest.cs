/*
 * Asks for deletion of every unregistered tag at once. No filter is needed, so the command value
 * is the whole request and nothing is serialized.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class DeleteAllUnregisteredTagsRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqDeleteAllUnregisteredTags; }
        }

        public DeleteAllUnregisteredTagsRequest() { }

        public override void Serialize(BinaryWriter writer){}

        public override void Deserialize(BinaryReader reader){}
    }

}
