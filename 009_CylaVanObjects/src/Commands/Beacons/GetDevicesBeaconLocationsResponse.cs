/*
 * Reply wrapping one DevicesBeaconLocationsCollection, whose format is entirely its own.
 * Collection must be set before serializing, and reading builds a new one.
 */
using System.IO;
using CylaVan.Objects.Beacons;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetDevicesBeaconLocationsResponse : ResponseBase
    {
        public DevicesBeaconLocationsCollection Collection { get; set; }
        protected override void OnSerialize(BinaryWriter writer)
        {
            Collection.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            Collection = new DevicesBeaconLocationsCollection(reader);
        }
    }
}
