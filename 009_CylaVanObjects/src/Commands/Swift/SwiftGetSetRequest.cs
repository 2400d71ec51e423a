/*
 * Carries a Swift get/set parameter block for one device, tagged with a request id from
 * RequestWithIdBase. The order is the base fields, the 32-bit device id, then whatever SwiftParams
 * writes for itself.
 */
using System;
using System.IO;
using BelneLin.Network;
using BelneLin.SwiftV1.Messages;

namespace CylaVan.Objects.Commands.Swift
{
    public class SwiftGetSetRequest : RequestWithIdBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqSwiftGetSetRequest; }
        }

        public Int32 DeviceId { get; set; }

        public SwiftParams SwiftParams { get; set; }

        public SwiftGetSetRequest() { }

        /// <summary>
        /// The radioId argument is stored as DeviceId.
        /// </summary>
        public SwiftGetSetRequest(Int32 requestId, Int32 radioId, SwiftParams swiftParams) : base(requestId)
        {
            // Rejects a null parameter block at construction, because Serialize calls
            // SwiftParams.Serialize directly.
            if (swiftParams == null) throw new ArgumentNullException("swiftParams");

            SwiftParams = swiftParams;
            DeviceId = radioId;
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);

            writer.Write(DeviceId);
            SwiftParams.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            DeviceId = reader.ReadInt32();
            // A new SwiftParams is created and then fills itself from the reader, directly after
            // the device id.
            SwiftParams = new SwiftParams();
            SwiftParams.Deserialize(reader);
        }
    }
}
