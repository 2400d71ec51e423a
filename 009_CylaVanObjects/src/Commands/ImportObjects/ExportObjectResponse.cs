/*
 * Returns the identifier of an exported file as a single length-prefixed string; FileId starts
 * empty so writing has a value even if it is never assigned.
 */
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.ImportObjects
{
    public class ExportObjectResponse : ResponseBase
    {
        public string FileId { get; set; } = string.Empty;
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(FileId);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            FileId = reader.ReadString();
        }
    }
}
