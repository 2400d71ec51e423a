/*
 * Request for GetObjectLocations that carries no data. Serialize and Deserialize are empty, so the
 * command value is the whole message.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetObjectLocationsRequest : RequestBase
    {
        #region RequestBase Members
        public override CommandEnum Command => CommandEnum.GetObjectLocations;
        public override void Serialize(BinaryWriter writer)
        {
            
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
        #endregion
    }
}
