/*
 * Request for beacon locations with no payload. Serialize and Deserialize write and read nothing,
 * so only Command identifies it.
 */
using System.IO;

using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    /// <summary>Сообщение запроса координат маячков.</summary>
    public class GetBeaconLocationsRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.GetBeaconLocations; } }
        public override void Serialize(BinaryWriter writer) { }
        public override void Deserialize(BinaryReader reader) { }
    }
}
