/*
 * Asks for the state of one device, identified by an Int32 id that is the request's only payload.
 */
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.Devices
{
    public class GetDeviceStateRequest : RequestBase
    {
        public GetDeviceStateRequest()
        {
        }

        public GetDeviceStateRequest(int deviceId)
        {
            DeviceId = deviceId;
        }

        public override CommandEnum Command => CommandEnum.GetDeviceState;

        /// <summary>
        /// Settable only through the constructor or Deserialize; stays 0 after the parameterless
        /// constructor until data is read.
        /// </summary>
        public int DeviceId { get; private set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceId = reader.ReadInt32();
        }
    }
}
