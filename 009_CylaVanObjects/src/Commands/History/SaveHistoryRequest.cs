/*
 * Request to store GPS and beacon location records for one device. It is written as the device id
 * followed by the two lists, each through its own Serialize and Deserialize helper on the list.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Beacons;
using CylaVan.Objects.Map;
using BelneLin.Helpers;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.History
{
    public class SaveHistoryRequest : RequestBase
    {
        /// <summary>
        /// Both lists are get-only and created along with the instance. Callers fill them in place,
        /// and Deserialize calls into these same list objects rather than replacing them.
        /// </summary>
        public List<GPSInfo> GpsLocations { get; } = new List<GPSInfo>();
        public List<BeaconInfo> BeaconLocations { get; } = new List<BeaconInfo>();
        public override CommandEnum Command { get { return CommandEnum.SaveHistory; } }
        public int DeviceId { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceId);
            GpsLocations.Serialize(writer);
            BeaconLocations.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceId = reader.ReadInt32();
            GpsLocations.Deserialize(reader);
            BeaconLocations.Deserialize(reader);
        }
    }
}
