/*
 * Describes a user-activity action with an activity id, a note and recipients. Version 3 is
 * written as version byte, activity id, note and the ActionRecipients block. Every version stores
 * the activity id right after the version byte, so it is read before branching to oldDeserialize
 * for versions below 3.
 */
using System.IO;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionUserActivity : EventAction
    {
        private const byte C_VERSION = 3;

        public string Note { get; set; } = string.Empty;

        public ActionRecipients Recipients { get; set; } = new ActionRecipients();

        public EventActionUserActivity()
        {
        }

        public EventActionUserActivity(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType
        {
            get { return ActionType.UserActivity; }
        }

        public int ActivityId { get; set; }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            
			writer.Write(ActivityId);
            writer.Write(Note);
            
            Recipients.Serialize(writer);

        }

        protected override void deserialize(BinaryReader reader)
        {
            byte version = reader.ReadByte();

            ActivityId = reader.ReadInt32();

            if (version < 3)
            {
                oldDeserialize(reader, version);
                return;
            }

            Note = reader.ReadString();

            Recipients.Deserialize(reader);
        }

        /// <summary>
        /// Older layouts hold only the radio list and the sender-as-recipient flag, with the note
        /// after them from version 2. A version 1 stream leaves Note unchanged.
        /// </summary>
        private void oldDeserialize(BinaryReader reader, byte version)
        {
            Recipients.Clear();

            Recipients.Radios.Deserialize(reader);

            Recipients.SenderAsRecipient = reader.ReadBoolean();

            if (version > 1)
                Note = reader.ReadString();
        }
    }
}
