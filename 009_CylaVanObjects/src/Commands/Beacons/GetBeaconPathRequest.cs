/*
 * Request for GetBeaconPath: one device id and the time range From to To.
 */
using System.IO;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Network;
using GALVETIX.Time;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetBeaconPathRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GetBeaconPath;

        public GetBeaconPathRequest()
        {
        }

        public GetBeaconPathRequest(int deviceId, DateTimeEx from, DateTimeEx to)
        {
            DeviceID = deviceId;
            From = from;
            To = to;
        }

        /// <summary>
        /// From and To are sent as given; neither side checks that From comes before To.
        /// </summary>
        public int DeviceID { get; set; }
        public DateTimeEx From { get; set; }
        public DateTimeEx To { get; set; }
        public override void Serialize(BinaryWriter writer)
        {
            // Layout is the Int32 device id, then From and To written by the DateTimeEx helper and
            // read back with ReadDateTimeEx in the same order.
            writer.Write(DeviceID);
            DateTimeExExtensions.Write(writer, From);
            DateTimeExExtensions.Write(writer, To);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceID = reader.ReadInt32();
            From = reader.ReadDateTimeEx();
            To = reader.ReadDateTimeEx();
        }
    }
}
