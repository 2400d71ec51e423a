/*
 * Returns the integer id of the tag that was added or updated, as one 32-bit value in the response
 * body.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class AddUpdateTagResponse : ResponseBase
    {
        public int TagId { get; set; }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(TagId);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            TagId = reader.ReadInt32();
        }

    }
}
