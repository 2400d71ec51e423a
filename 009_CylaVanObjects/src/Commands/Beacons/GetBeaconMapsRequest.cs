/*
 * Request for GetBeaconMaps with no payload. Serialize and Deserialize do nothing, so only the
 * command is sent.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetBeaconMapsRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GetBeaconMaps;
        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
