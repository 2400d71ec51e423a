/*
 * Event source for an alarm reset with no settings; its payload is only the version byte, which is
 * written and then skipped on read.
 */
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceAlarmReset : EventSource
    {
        private const byte C_VERSION = 1;

        public EventSourceAlarmReset() : base() { }


        public EventSourceAlarmReset(BinaryReader reader) : base(reader) { }

        public override EventSourceType SourceType => EventSourceType.AlarmReset;

        protected override void serialize(BinaryWriter writer) => writer.Write(C_VERSION);

        protected override void deserialize(BinaryReader reader) => reader.ReadByte();
    }
}
