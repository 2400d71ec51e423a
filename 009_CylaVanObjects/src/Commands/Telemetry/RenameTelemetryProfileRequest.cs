/*
 * Asks to rename a telemetry profile by sending its Guid and new name under the
 * ClientRenameTelemetryProfileRequest command.
 */
using System;
using System.IO;
namespace CylaVan.Objects.Commands.Telemetry
{
    public class RenameTelemetryProfileRequest : RequestBase
    {
        public override BelneLin.Network.CommandEnum Command
        {
            get { return BelneLin.Network.CommandEnum.ClientRenameTelemetryProfileRequest; }
        }

        public Guid TelemetryID { get; set; }

        public string Name { get; set; }

        public RenameTelemetryProfileRequest() { }

        public RenameTelemetryProfileRequest(Guid telemetryId, string name)
        {
            TelemetryID = telemetryId;
            Name = name;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // The wire format is the 16-byte Guid, then a length-prefixed string, which
            // Deserialize reads back in that order; a null Name makes Write throw.
            writer.Write(TelemetryID.ToByteArray());
            writer.Write(Name);
        }

        public override void Deserialize(BinaryReader reader)
        {
            TelemetryID = new Guid(reader.ReadBytes(16));
            Name = reader.ReadString();
        }
    }
}
