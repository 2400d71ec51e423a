/*
 * Configures an event source for a change of the active group and keeps one option in a versioned
 * binary payload. The payload is a version byte followed by the DoNotProcessEmptyActiveGroups
 * flag.
 */
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceActiveGroupChanged
        : EventSource
    {
        private const byte C_VERSION = 2;

        public bool DoNotProcessEmptyActiveGroups { get; set; } = true;

        public EventSourceActiveGroupChanged()
        {
        }

        public EventSourceActiveGroupChanged(BinaryReader reader)
            : base(reader)
        {
        }

        public override EventSourceType SourceType
        {
            get { return EventSourceType.ActiveGroupChanged; }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(DoNotProcessEmptyActiveGroups);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Version 1 records end after the version byte, so the flag is read only from version
            // 2 on. For older records it keeps its current value.
            if (reader.ReadByte() > 1)
                DoNotProcessEmptyActiveGroups = reader.ReadBoolean();
        }
    }
}
