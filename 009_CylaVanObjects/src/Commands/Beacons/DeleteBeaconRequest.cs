/*
 * Request for DeleteBeacon that sends a whole Beacon using Beacon's own serialization, not just
 * its id.
 */
using System.IO;
using CylaVan.Objects.Beacons;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class DeleteBeaconRequest : RequestBase
    {
        #region RequestBase Members
        public override CommandEnum Command => CommandEnum.DeleteBeacon;
        #endregion
        public Beacon Beacon { get; set; }

        public DeleteBeaconRequest()
        {
        }

        public DeleteBeaconRequest(Beacon beacon)
        {
            Beacon = beacon;
        }
        public override void Serialize(BinaryWriter writer)
        {
            // Beacon must be set before serializing. On read, a new Beacon is built from the
            // stream.
            Beacon.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Beacon = new Beacon(reader);
        }
    }
}
