/*
 * User activity event action carrying an activity id, a note and its recipients. Version 3 writes
 * the id, then the note, then the ActionRecipients block. Earlier versions put the recipients
 * first as a radio list and a sender flag, with a note after them only from version 2, and
 * oldDeserialize reads that layout.
 */
using BelneLin.Helpers;
using System;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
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
            get
            {
                return ActionType.UserActivity;
            }
        }

        public Int32 ActivityId { get; set; }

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
            // ActivityId comes first in every version, so it is read before choosing which layout
            // to follow.
            if (version < 3)
            {
                oldDeserialize(reader, version);
                return;
            }
            Note = reader.ReadString();
            Recipients.Deserialize(reader);
        }

        private void oldDeserialize(BinaryReader reader, byte version)
        {
            Recipients.Clear();
            Recipients.Radios.Deserialize(reader);
            Recipients.SenderAsRecipient = reader.ReadBoolean();
            // A version 1 stream has no note, so Note keeps its current value, which is empty on a
            // fresh instance.
            if (version > 1)
            {
                Note = reader.ReadString();
            }
        }
    }
}
