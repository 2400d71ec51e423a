/*
 * Asks for deletion of a tag supervisor. The whole TagSupervisor object is the payload: it writes
 * itself on send and is rebuilt by its reader-taking constructor on receipt.
 */
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class DeleteTagSupervisorRequest : RequestBase
    {
        public TagSupervisor TagSupervisor { get; set; }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqDeleteTagSupervisor; }
        }

        public DeleteTagSupervisorRequest()
        {}

        public DeleteTagSupervisorRequest(TagSupervisor tagSupervisor)
        {
            TagSupervisor = tagSupervisor;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // TagSupervisor must be assigned before this call. The parameterless constructor
            // leaves it null.
            TagSupervisor.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            TagSupervisor = new TagSupervisor(reader);
        }
    }
}
