/*
 * Request for ClearBeaconDevices that sends one Int32 beacon id.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class ClearBeaconDevicesRequest : RequestBase
    {
        #region RequestBase Members
        public override CommandEnum Command => CommandEnum.ClearBeaconDevices;
        #endregion

        public ClearBeaconDevicesRequest()
        {
        }

        public ClearBeaconDevicesRequest(int idBeacon)
        {
            IDBeacon = idBeacon;
        }

        /// <summary>
        /// Zero unless set through the constructor or the setter. It is the whole payload, written
        /// and read as four bytes.
        /// </summary>
        public int IDBeacon { get; set; }
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(IDBeacon);
        }

        public override void Deserialize(BinaryReader reader)
        {
            IDBeacon = reader.ReadInt32();
        }
    }
}
