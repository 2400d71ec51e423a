/*
 * Event action that carries a beacon id plus a name and a description. It writes them as a
 * versioned binary record: a version byte, a 4-byte id, then two length-prefixed strings, in that
 * order.
 */
using System;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionChangeBeacon : EventAction
    {
        private const Byte C_VERSION = 1;

        public String Name { get; set; } = String.Empty;

        public String Description { get; set; } = String.Empty;

        public EventActionChangeBeacon() { }

        public EventActionChangeBeacon(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.ChangeBeacon;

        public Int32 BeaconId { get; set; }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(BeaconId);
            writer.Write(Name);
            writer.Write(Description);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The version byte is read only to move past it and its value is not checked, so
            // fields must stay in the order serialize writes them.
            reader.ReadByte();
            BeaconId = reader.ReadInt32();
            Name = reader.ReadString();
            Description = reader.ReadString();
        }

    }
}
