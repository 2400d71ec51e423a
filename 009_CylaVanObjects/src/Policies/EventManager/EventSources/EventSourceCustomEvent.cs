/*
 * Triggers on a numbered custom event. TestCustomEvent is an exact equality test on EventId, which
 * is saved as an Int32 after the version byte.
 */
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceCustomEvent : EventSource
    {
        private const byte C_VERSION = 1;
        public EventSourceCustomEvent()
        {
        }

        public EventSourceCustomEvent(BinaryReader reader)
            : base(reader)
        {
        }

        public override EventSourceType SourceType => EventSourceType.CustomEvent;

        public int EventId { get; set; }

        public bool TestCustomEvent(int eventId) => EventId == eventId;

        public override string Description => $"{Properties.Resources.Name_CustomEvent}: ID={EventId}; ";

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(EventId);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The version byte is read and discarded; the Int32 that follows must match what
            // serialize wrote.
            reader.ReadByte();

            EventId = reader.ReadInt32();
        }
    }
}
