/*
 * Location request action with no settings of its own, so its whole serialized form is the single
 * version byte.
 */
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionRequestLocation : EventAction
    {
        private const byte C_VERSION = 1;
        
        public override ActionType EventType
        {
            get
            {
                return ActionType.RequestLocation;
            }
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
            // The byte must still be read so the reader moves past this action's data.
            reader.ReadByte(); //version
        }
    }
}
