/*
 * Request to delete one beacon from one map. It is written as an Int32 beacon id followed by the
 * 16 raw guid bytes and read back in the same order, the same leading layout that BeaconLocation
 * uses.
 */
using System;
using System.IO;

using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class DeleteBeaconFromMapRequest : RequestBase
    {
        public Int32 IDBeacon { get; set; }
        public Guid MapGuid { get; set; }

        public DeleteBeaconFromMapRequest() { }

        public DeleteBeaconFromMapRequest(Int32 idBeacon, Guid mapGuid) 
        {
            IDBeacon = idBeacon;
            MapGuid = mapGuid;
        }

        public override CommandEnum Command { get { return CommandEnum.DeleteBeaconFromMapRequest; } }
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(IDBeacon);
            writer.Write(MapGuid.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            IDBeacon = reader.ReadInt32();
            MapGuid = new Guid(reader.ReadBytes(16));
        }
    }
}
