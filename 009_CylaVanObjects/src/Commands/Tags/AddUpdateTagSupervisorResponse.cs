/*
 * Returns the integer id of the supervisor that was added or updated. The response body is this
 * single 32-bit value.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class AddUpdateTagSupervisorResponse : ResponseBase
    {
        public Int32 SupervisorId { get; set; }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(SupervisorId);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            SupervisorId = reader.ReadInt32();
        }
    }
}
