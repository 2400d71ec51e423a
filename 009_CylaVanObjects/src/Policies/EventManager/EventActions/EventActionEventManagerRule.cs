/*
 * Event action mapping rule ids to a TaskActions value. It is written as a version byte, a 16-bit
 * entry count, then a 4-byte id and a 1-byte action per entry.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionEventManagerRule : EventAction
    {
        private const byte C_VERSION = 1;

        public Dictionary<Int32, TaskActions> SelectedRules { get; set; } = new Dictionary<Int32, TaskActions>();

        public EventActionEventManagerRule()
		{ }

        public EventActionEventManagerRule(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.EventManagerRule;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // The count is written as an unsigned 16-bit value, so deserialize must read it with
            // ReadUInt16 to stay aligned.
            writer.Write((ushort)SelectedRules.Count);
            foreach (var kvp in SelectedRules)
            {
                writer.Write(kvp.Key);
                writer.Write((byte)kvp.Value);
            }
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();

            // Clearing first keeps out entries from an earlier load, and the indexer assignment
            // below lets a repeated id overwrite the earlier value instead of throwing as Add
            // would.
            SelectedRules.Clear();
            var count = reader.ReadUInt16();
            for (var i = 0; i < count; ++i)
            {
                var id = reader.ReadInt32();
                var action = (TaskActions)reader.ReadByte();
                SelectedRules[id] = action;
            }
        }

    }
}
