/*
 * Describes an email action with recipient ids, body text, subject and attachment behavior, and
 * writes it as version 3: version byte, recipient count and ids, text, subject, attachment byte.
 * Reading accepts versions 1 to 3 and takes each field only from the version that added it.
 */
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionEmail : EventAction
    {
        private const byte C_VERSION = 3;

        public AttachmentBehavior AttachmentBehavior { get; set; }

        public List<int> Recipients { get; set; } = new List<int>(0);

        public string Text { get; set; } = string.Empty;
        public string Subject { get; set; } = string.Empty;

        public EventActionEmail()
        {
        }

        public EventActionEmail(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType
        {
            get { return ActionType.Email; }
        }


        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            writer.Write(Recipients.Count);
            foreach (var recipient in Recipients)
            {
                writer.Write(recipient);
            }

            writer.Write(Text);
            writer.Write(Subject);
            writer.Write((byte)AttachmentBehavior);
        }

        protected override void deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();
            
            // Clearing first keeps ids already in the list from mixing with the ids read.
            Recipients.Clear();
            var recpCount = reader.ReadInt32();
            for (var i = 0; i < recpCount; i++)
            {
                Recipients.Add(reader.ReadInt32());
            }

            Text = reader.ReadString();

            // A version 1 stream ends after the text, so Subject keeps its current value, which is
            // empty on a new object.
            if (version > 1)
            {
                Subject = reader.ReadString();
            }

            // Versions below 3 leave AttachmentBehavior unchanged; on a new object that is None
            // (0).
            if (version > 2)
            {
                AttachmentBehavior = (AttachmentBehavior)reader.ReadByte();
            }
        }
    }
}
