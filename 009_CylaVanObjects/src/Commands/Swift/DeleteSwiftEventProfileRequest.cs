/*
 * Asks for deletion of one Swift event profile by its integer id. The id is the entire payload:
 * one 32-bit integer, written and read back in the same position.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class DeleteSwiftEventProfileRequest : RequestBase
    {
        public DeleteSwiftEventProfileRequest() { }

        public DeleteSwiftEventProfileRequest(Int32 swiftEventProfileId)
        {
            SwiftEventProfileId = swiftEventProfileId;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqDeleteSwiftEventProfile; }
        }

        public Int32 SwiftEventProfileId { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(SwiftEventProfileId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            SwiftEventProfileId = reader.ReadInt32();
        }
    }
}
