/*
 * Asks for deletion of a tag. The full Tag is serialized through ObjectBase<int>, and on receipt a
 * Tag is constructed straight from the reader.
 */
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class DeleteTagRequest : RequestBase
    {
        public Tag Tag { get; set; }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqDeleteTag; }
        }

        public DeleteTagRequest()
        {}

        public DeleteTagRequest(Tag tag)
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
