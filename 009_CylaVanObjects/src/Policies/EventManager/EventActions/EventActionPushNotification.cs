/*
 * Event action for a push message with a subject, text, severity, sender id and recipients. It
 * always writes format version 3, but deserialize also accepts versions 1 and 2. The strings come
 * first in every version and severity appears from version 2 on; older streams hand off to
 * oldDeserialize for their different recipient layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Common;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionPushNotification : EventAction
    {
        private const Byte C_VERSION = 3;

        public String Subject { get; set; } = String.Empty; // Subject of the message
        public String TextMessage { get; set; } = String.Empty; // Text of the message
        public SeverityLevel Severity { get; set; } = SeverityLevel.Info;

        public ActionRecipients Recipients { get; set; } = new ActionRecipients();

        public Int32 SenderId { get; set; } = -1; // message sender

        public EventActionPushNotification() { }

        public EventActionPushNotification(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.PushNotification;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(Subject);
            writer.Write(TextMessage);
            writer.Write((Byte)Severity);
            writer.Write(SenderId);
            Recipients.Serialize(writer);
        }

        protected override void deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();
            Subject = reader.ReadString();
            TextMessage = reader.ReadString();
            // Version 1 has no severity byte, so Severity keeps its current value, which is Info
            // on a new instance.
            if (version >= 2)
            {
                Severity = (SeverityLevel)reader.ReadByte();
            }
            // Versions 1 and 2 store recipients before the sender id, while version 3 writes the
            // sender id first, so the two layouts cannot share the same reading code.
            if (version < 3)
            {
                oldDeserialize(reader, version);
                return;
            }

            SenderId = reader.ReadInt32();
            Recipients.Deserialize(reader);
        }

        private void oldDeserialize(BinaryReader reader, byte version)
        {
            // Rebuilds recipients from the old layout: radio ids, then plain radio group ids, each
            // wrapped as a RadioGroupEx with an empty GUID and 0, then the sender id and the
            // sender-as-recipient flag.
            Recipients.Clear();
            Recipients.Radios.Deserialize(reader);
            var oldRadioGroups = new List<int>();
            oldRadioGroups.Deserialize(reader);
            foreach (var id in oldRadioGroups)
            {
                Recipients.RadioGroups.Add(new RadioGroupEx(id, Guid.Empty, 0));
            }
            SenderId = reader.ReadInt32();
            Recipients.SenderAsRecipient = reader.ReadBoolean();
        }
    }
}
