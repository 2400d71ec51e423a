/*
 * Asks for the Swift configuration of one radio device, tagged with a request id from
 * RequestWithIdBase. The stream holds the base fields and then the 32-bit device id, and
 * Deserialize reads them in the same order.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class RadioSwiftConfigurationRequest : RequestWithIdBase
    {
        public RadioSwiftConfigurationRequest()
        { }

        /// <summary>
        /// Passes the request id to the base class so it is serialized ahead of the device id.
        /// </summary>
        public RadioSwiftConfigurationRequest(Int32 requestId, Int32 deviceId)
            : base(requestId)
        {
            DeviceId = deviceId;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqRadioSwiftConfiguration; }
        }

        public Int32 DeviceId { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);

            writer.Write(DeviceId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            DeviceId = reader.ReadInt32();
        }
    }
}
