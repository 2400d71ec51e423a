/*
 * Request for StartBeaconMapUploading with no payload. Serialize and Deserialize are both empty,
 * so the command itself is the whole message.
 */
using System.IO;
using BelneLin.Helpers;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons.BeaconMaps
{
    public class StartMapUploadingRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.StartBeaconMapUploading;
        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
