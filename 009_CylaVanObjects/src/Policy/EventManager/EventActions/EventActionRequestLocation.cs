/*
 * Represents a request-location action that carries no settings. Its stored form is only the
 * version byte, written as 1 and read back and ignored, so the stream advances by exactly one
 * byte.
 */
using System.IO;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionRequestLocation : EventAction
    {
        private const byte C_VERSION = 1;

        public override ActionType EventType
        {
            get { return ActionType.RequestLocation; }
        }

        public EventActionRequestLocation()
        {
        }

        public EventActionRequestLocation(BinaryReader reader)
        {
            Deserialize(reader);
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
        }
    }
}
