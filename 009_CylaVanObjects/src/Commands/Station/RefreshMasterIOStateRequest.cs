/*
 * Asks for a refresh of one master's I/O state. The whole payload is the master's Guid, written as
 * its 16 raw bytes.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Station
{
    public class RefreshMasterIOStateRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqRefreshMasterIOState; }
        }

        public RefreshMasterIOStateRequest() { }

        public RefreshMasterIOStateRequest(Guid masterId)
        {
            MasterId = masterId;
        }

        public Guid MasterId { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(MasterId.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Reads back exactly the 16 bytes that Serialize wrote. If the stream ends early,
            // ReadBytes returns fewer bytes and the Guid constructor throws.
            MasterId = new Guid(reader.ReadBytes(16));
        }
    }
}
