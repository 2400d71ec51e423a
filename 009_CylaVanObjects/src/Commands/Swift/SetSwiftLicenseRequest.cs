/*
 * Sets a Swift license on one device. After the request id part from RequestWithIdBase, the
 * payload is the device id, the license kind as an unsigned 32-bit value, a control value and a
 * length-prefixed serial number string. Deserialize reads them back in exactly that order.
 */
using System;
using System.IO;
using BelneLin.Network;
using BelneLin.SwiftV1.Messages.GetSet;

namespace CylaVan.Objects.Commands.Swift
{
    public class SetSwiftLicenseRequest : RequestWithIdBase
    {
        /// <summary>
        /// Defaults to None, so an object made with the parameterless constructor holds a defined
        /// license value before Deserialize fills it.
        /// </summary>
        private SwiftLicenseEnum m_swiftLicense = SwiftLicenseEnum.None;
        /// <summary>
        /// Starts empty, so Serialize can write it even when it was never assigned.
        /// </summary>
        private String m_serialNumber = String.Empty;

        public SetSwiftLicenseRequest()
        { }

        public SetSwiftLicenseRequest(Int32 requestId, Int32 deviceId, UInt32 controlValue, String serialNumber, SwiftLicenseEnum swiftLicense)
            : base(requestId)
        {
            DeviceId = deviceId;
            ControlValue = controlValue;
            SerialNumber = serialNumber;
            SwiftLicense = swiftLicense;
        }

        public SwiftLicenseEnum SwiftLicense
        {
            get { return m_swiftLicense; }
            set { m_swiftLicense = value; }
        }

        public Int32 DeviceId { get; set; }

        public UInt32 ControlValue { get; set; }

        public String SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqSetSwiftLicense; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);

            writer.Write(DeviceId);
            // The enum is widened to uint, which matches ReadUInt32 in Deserialize. The device id,
            // license and control value take 12 bytes together, and the serial number follows with
            // its length prefix.
            writer.Write((uint)m_swiftLicense);
            writer.Write(ControlValue);
            writer.Write(SerialNumber);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            DeviceId = reader.ReadInt32();
            // The uint is cast back to the enum without a range check. A number with no named
            // member is kept as is.
            m_swiftLicense = (SwiftLicenseEnum)reader.ReadUInt32();
            ControlValue = reader.ReadUInt32();
            SerialNumber = reader.ReadString();
        }
    }
}
