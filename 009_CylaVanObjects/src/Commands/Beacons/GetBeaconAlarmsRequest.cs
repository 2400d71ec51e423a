/*
 * Request for GetBeaconAlarms with an empty payload; the command value alone is the message.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetBeaconAlarmsRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GetBeaconAlarms;
        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
