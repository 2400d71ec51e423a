/*
 * Requests the license of one device and carries a request id handled by RequestWithIdBase. The
 * base part is written and read before the device id, and both methods must keep that order.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class GetSwiftLicenseRequest : RequestWithIdBase
    {
        public GetSwiftLicenseRequest()
        { }

        /// <summary>
        /// The request id goes to the base constructor, and the device id is stored here.
        /// </summary>
        public GetSwiftLicenseRequest(Int32 requestId, Int32 deviceId) : base(requestId)
        {
            DeviceId = deviceId;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqGetSwiftLicense; }
        }

        public Int32 DeviceId { get; set; }

        /// <summary>
        /// The base fields come first and are followed by the 4-byte device id.
        /// </summary>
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
