/*
 * Request sent under GetDevicesBeaconCoords with an empty payload. Both serialization methods are
 * empty, so the command alone is the message.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetDevicesBeaconLocationsRequest : RequestBase
    {
        #region RequestBase Members
        public override CommandEnum Command => CommandEnum.GetDevicesBeaconCoords;
        public override void Serialize(BinaryWriter writer)
        {
            
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
        #endregion
    }
}
