/*
 * Describes a text-message action with the text, a sender id and recipients. Version 5 is written
 * as version byte, text, sender id and the ActionRecipients block. Streams older than 5 are read
 * by oldDeserialize, which uses a different field order.
 */
using System.IO;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionTextMessage : EventAction
    {
        private const byte C_VERSION = 5;

        public string TextMessage { get; set; } = string.Empty;

        public ActionRecipients Recipients { get; set; } = new ActionRecipients();

        /// <summary>
        /// -1 stays in place when a version 1 stream is read, because it carries no sender id.
        /// </summary>
        public int SenderId { get; set; } = -1;

        public EventActionTextMessage()
        { }

        public EventActionTextMessage(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType
        {
            get { return ActionType.TextMessage; }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            writer.Write(TextMessage);
            writer.Write(SenderId);

            Recipients.Serialize(writer);
        }

        protected override void deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();

            if (version < 5)
            {
                oldDeserialize(reader, version);
                return;
            }

            TextMessage = reader.ReadString();
            SenderId = reader.ReadInt32();

            Recipients.Deserialize(reader);
        }


        /// <summary>
        /// Older layouts put the sender id after the radio and group lists, and fields are added by
        /// version: 2 adds the sender id, 3 the sender-as-recipient flag, 4 the dispatcher list.
        /// For example, a version 3 stream holds text, radios, groups, sender id and flag, and the
        /// dispatcher list is not read.
        /// </summary>
        private void oldDeserialize(BinaryReader reader, byte version)
        {
            TextMessage = reader.ReadString();

            Recipients.Clear();

            Recipients.Radios.Deserialize(reader);
            Recipients.RadioGroups.Deserialize(reader);

            if (version >= 2)
                SenderId = reader.ReadInt32();

            if (version >= 3)
                Recipients.SenderAsRecipient = reader.ReadBoolean();

            if (version >= 4)
                Recipients.Dispatchers.Deserialize(reader);
        }
    }
}
