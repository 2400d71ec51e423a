/*
 * Request for DeleteBeaconMap that identifies the map by Guid. It is sent as the Guid's 16-byte
 * array and rebuilt from exactly 16 bytes on read.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class DeleteBeaconMapRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.DeleteBeaconMap;
        public Guid MapGuid { get; set; }

        public DeleteBeaconMapRequest()
        {
        }

        public DeleteBeaconMapRequest(Guid mapGuid)
        {
            MapGuid = mapGuid;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // If MapGuid was never set, Guid.Empty is sent as it is.
            writer.Write(MapGuid.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            MapGuid = new Guid(reader.ReadBytes(16));
        }
    }
}
