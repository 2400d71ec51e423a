/*
 * Email event action holding recipient ids, body text, a subject and an attachment behaviour.
 * serialize always writes the version 3 layout. deserialize reads fields that later versions added
 * only when the stored version byte reaches them.
 */
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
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
            // The recipient list is prefixed with an Int32 count, so three recipients take 4 + 3 ×
            // 4 = 16 bytes.
            writer.Write(Recipients.Count);
            foreach (int recipient in Recipients)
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
            // Cleared first so that deserializing into an existing instance replaces the
            // recipients instead of appending to them.
            Recipients.Clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                Recipients.Add(reader.ReadInt32());
            }
            Text = reader.ReadString();
            // Version 1 streams end after Text, so Subject keeps its current value, which is empty
            // on a fresh instance. Version 2 adds Subject and version 3 adds the attachment byte.
            if (version > 1)
            {
                Subject = reader.ReadString();
            }
            if (version > 2)
            {
                AttachmentBehavior = (AttachmentBehavior)reader.ReadByte();
            }
        }
    }
}
