/*
 * Asks for a reset of one master station. The station is named only by its Guid, which is sent as
 * 16 raw bytes with no other fields.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Station
{
    public class ResetMasterStationRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqResetMasterStation; }
        }

        public ResetMasterStationRequest() { }

        public ResetMasterStationRequest(Guid masterStationId)
        {
            MasterStationID = masterStationId;
        }

        public Guid MasterStationID { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(MasterStationID.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            // This read needs exactly 16 bytes, matching ToByteArray in Serialize. A short stream
            // makes the Guid constructor throw.
            MasterStationID = new Guid(reader.ReadBytes(16));
        }
    }
}
