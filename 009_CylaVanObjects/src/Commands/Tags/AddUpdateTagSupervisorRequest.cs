/*
 * Sends one TagSupervisor to be added or updated. The supervisor writes its own fields. On
 * receipt, a new TagSupervisor is constructed directly from the reader, so that class must keep
 * its read and write orders matched.
 */
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class AddUpdateTagSupervisorRequest : RequestBase
    {
        public TagSupervisor TagSupervisor { get; set; }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqAddUpdateTagSupervisor; }
        }

        public AddUpdateTagSupervisorRequest()
        {}

        public AddUpdateTagSupervisorRequest(TagSupervisor tagSupervisor)
        {
            TagSupervisor = tagSupervisor;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // TagSupervisor must be set first, because the parameterless constructor leaves it
            // null.
            TagSupervisor.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            TagSupervisor = new TagSupervisor(reader);
        }
    }
}
