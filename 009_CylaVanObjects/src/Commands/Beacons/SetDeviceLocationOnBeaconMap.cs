/*
 * Request sent under SetMobileLocationOnBeaconMap that pairs a device id with a beacon id.
 */
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class SetDeviceLocationOnBeaconMap : RequestBase
    {
        public SetDeviceLocationOnBeaconMap()
        {
        }

        public SetDeviceLocationOnBeaconMap(int deviceId, int beaconId)
        {
            DeviceId = deviceId;
            BeaconId = beaconId;
        }

        #region RequestBase Members

        public override CommandEnum Command => CommandEnum.SetMobileLocationOnBeaconMap;

        #endregion

        #region ISerializableObject Members


        public int DeviceId { get; set; }
        public int BeaconId { get; set; }

        /// <summary>
        /// Two Int32 values, device id first and then beacon id, 8 bytes in total. Deserialize must
        /// read them in this order, because swapping them would silently exchange the ids.
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter writer)
        {
            writer.Write(DeviceId);
            writer.Write(BeaconId);
        }

        public override void Deserialize(System.IO.BinaryReader reader)
        {
            DeviceId = reader.ReadInt32();
            BeaconId = reader.ReadInt32();
        }

        #endregion
    }
}
