/*
 * Asks for deletion of one unregistered tag. The whole Tag object is sent through its
 * ObjectBase<int> Serialize, and a new Tag is built from the reader on receipt.
 */
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class DeleteUnregisteredTagRequest : RequestBase
    {
        public Tag Tag { get; set; }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqDeleteUnregisteredTag; }
        }

        public DeleteUnregisteredTagRequest()
        {}

        public DeleteUnregisteredTagRequest(Tag tag)
        {
            Tag = tag;
        }

        public override void Serialize(BinaryWriter writer)
        {
            ((ObjectBase<int>)Tag).Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Tag = new Tag(reader);
        }
    }
}
