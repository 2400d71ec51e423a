/*
 * Event action that stores a wait time as whole milliseconds behind a version byte, five bytes in
 * all.
 */
using System;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionDelay : EventAction
    {
        private const Byte C_VERSION = 1;

        public EventActionDelay() { }

        public EventActionDelay(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.Delay;

        public TimeSpan Delay { get; set; } = TimeSpan.Zero;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // The cast drops the fractional part, so a delay of 1.5 ms is stored and read back as
            // 1 ms.
            writer.Write((Int32)Delay.TotalMilliseconds);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            Delay = TimeSpan.FromMilliseconds(reader.ReadInt32());
        }
    }
}
