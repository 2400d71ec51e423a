/*
 * Event action carrying a master GUID plus a pin and a value, both defaulting to 1. It is stored
 * as a version byte, the 16-byte GUID and two 4-byte integers, 25 bytes in all.
 */
using System;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionSwiftAgentTelemetry : EventAction
    {
        public override ActionType EventType => ActionType.SwiftAgentTelemetry;

        public Int32 Pin { get; set; } = 1;
        public Int32 Value { get; set; } = 1;
        public Guid MasterId { get; set; }

        private const Byte C_VERSION = 1;

        public EventActionSwiftAgentTelemetry() { }

        public EventActionSwiftAgentTelemetry(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(MasterId.ToByteArray());
            writer.Write(Pin);
            writer.Write(Value);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            // Reading 16 bytes matches the fixed length that Guid.ToByteArray produces in
            // serialize.
            MasterId = new Guid(reader.ReadBytes(16));
            Pin = reader.ReadInt32();
            Value = reader.ReadInt32();
        }
    }
}
