/*
 * Event action mapping geofencing rule ids to a TaskActions value. It is stored as a version byte,
 * a 4-byte count, then an id and a one-byte action for each entry.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionGeofencingRule : EventAction
    {
        public Dictionary<Int32, TaskActions> SelectedRules { get; set; } = new Dictionary<Int32, TaskActions>();

        private const byte C_VERSION = 1;

        public EventActionGeofencingRule()
		{ }

        public EventActionGeofencingRule(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.GeofencingRule;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // Unlike the other rule-mapping actions, the count here is a full Int32, matched by
            // ReadInt32 in deserialize.
            writer.Write(SelectedRules.Count);
            foreach (var kvp in SelectedRules)
            {
                writer.Write(kvp.Key);
                writer.Write((byte)kvp.Value);
            }
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();

            // Existing entries are dropped before loading, and a repeated id in the stream simply
            // replaces the earlier value.
            SelectedRules.Clear();
            var count = reader.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var id = reader.ReadInt32();
                var action = (TaskActions)reader.ReadByte();
                SelectedRules[id] = action;
            }
        }

    }
}
