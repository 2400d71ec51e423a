/*
 * Request for DownloadBeaconMap that names the map by its Guid.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons.BeaconMaps
{
    public class DownloadBeaconMapRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.DownloadBeaconMap;
        public Guid MapGuid { get; set; }

        public DownloadBeaconMapRequest()
        {
        }

        public DownloadBeaconMapRequest(Guid mapGuid)
        {
            MapGuid = mapGuid;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // A Guid's byte array is always 16 bytes, which is why Deserialize reads exactly 16
            // back. ToByteArray and the byte-array constructor use the same byte order.
            writer.Write(MapGuid.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            MapGuid = new Guid(reader.ReadBytes(16));
        }
    }
}
