/*
 * Marks a tied-beacon-lost trigger with no settings; it writes and reads nothing, not even a
 * version byte.
 */
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceTiedBeaconLost : EventSource
    {
        public override EventSourceType SourceType
        {
            get
            {
                return EventSourceType.TiedBeaconLost;
            }
        }

        public EventSourceTiedBeaconLost() : base() { }

        public EventSourceTiedBeaconLost(BinaryReader reader) : base(reader) { }

        protected override void serialize(BinaryWriter writer) { }
        protected override void deserialize(BinaryReader reader) { }
    }
}
