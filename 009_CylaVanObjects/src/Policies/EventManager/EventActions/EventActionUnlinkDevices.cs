/*
 * Event action listing radios, radio groups and logical groups to unlink, plus a
 * sender-as-recipient flag, all written after a version byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionUnlinkDevices : EventAction
    {
        private const Byte C_VERSION = 1;

        /// <summary>
        /// Each set starts empty; the capacity of 0 only sizes the initial storage.
        /// </summary>
        public HashSet<Int32> Radios { get; set; } = new HashSet<Int32>(0);

        public HashSet<Int32> RadioGroups { get; set; } = new HashSet<Int32>(0);

        public HashSet<Int32> LogicalGroups { get; set; } = new HashSet<Int32>(0);

        public EventActionUnlinkDevices() { }

        public EventActionUnlinkDevices(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public Boolean SenderAsRecipient { get; set; }

        public override ActionType EventType => ActionType.UnlinkDevices;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // The flag comes before the three sets, and deserialize must read the sets back in
            // this same order, since nothing in the stream labels which set is which.
            writer.Write(SenderAsRecipient);
            Radios.Serialize(writer);
            RadioGroups.Serialize(writer);
            LogicalGroups.Serialize(writer);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            SenderAsRecipient = reader.ReadBoolean();
            Radios.Deserialize(reader);
            RadioGroups.Deserialize(reader);
            LogicalGroups.Deserialize(reader);
        }
    }
}
