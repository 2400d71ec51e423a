/*
 * Event action mapping tasks to a TaskActions value, where each key packs a task type and a 32-bit
 * id into one long. On write each key is split back into a type byte and an Int32 id, so the
 * stream holds a version byte, a 16-bit count and six bytes per entry. On read, GetKey rebuilds
 * the same long key.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionTaskManagerTask : EventAction
    {
        private const byte C_VERSION = 1;

        public Dictionary<long, TaskActions> SelectedRules { get; set; } = new Dictionary<long, TaskActions>();

        public EventActionTaskManagerTask()
		{ }

        public EventActionTaskManagerTask(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.TaskManagerTask;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write((ushort)SelectedRules.Count);
            foreach (var kvp in SelectedRules)
            {
                var type = GetType(kvp.Key);
                var id = GetId(kvp.Key);
                writer.Write((byte)type);
                writer.Write(id);
                writer.Write((byte)kvp.Value);
            }
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();

            SelectedRules.Clear();
            var count = reader.ReadUInt16();
            for (var i = 0; i < count; ++i)
            {
                TaskTypes taskType = (TaskTypes)reader.ReadByte();
                var id = reader.ReadInt32();

                var key = GetKey(taskType, id);
                var action = (TaskActions)reader.ReadByte();
                SelectedRules[key] = action;
            }
        }

        public enum TaskTypes : byte
        {
            Task = 0,
            ScheduledTask = 1,
        }

        /// <summary>
        /// The type goes into bits 32 and up and the id into the low 32 bits: ScheduledTask with id
        /// 5 gives key 4294967301, from which GetType returns ScheduledTask and GetId returns 5.
        /// </summary>
        public static long GetKey(TaskTypes type, Int32 id) => ((long)type << 32) | id;

        public static TaskTypes GetType(long key) => (TaskTypes)((key>>32) & 0xFF);

        public static Int32 GetId(long key) => (Int32)key;

    }
}
