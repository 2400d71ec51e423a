/*
 * Telemetry event action storing a key, a telemetry action and the recipients to send to. Version
 * 3 hands recipient storage to ActionRecipients. Versions 1 and 2 stored a radio list, a plain
 * list of group ids and, from version 2, a sender flag, and oldDeserialize converts these into the
 * current recipients object.
 */
using CylaVan.Objects.Telemetry;
using BelneLin.Helpers;
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionTelemetry : EventAction
    {
        private const byte C_VERSION = 3;

        public byte SendTelemetryKey { get; set; } = 1;
        public TLMActions SendTelemetryAction { get; set; } = TLMActions.Set;
        public ActionRecipients Recipients { get; set; } = new ActionRecipients();

        public EventActionTelemetry()
        {
        }

        public EventActionTelemetry(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType
        {
            get { return ActionType.Telemetry; }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(SendTelemetryKey);
            writer.Write((byte)SendTelemetryAction);
            Recipients.Serialize(writer);
        }

        protected override void deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();
            SendTelemetryKey = reader.ReadByte();
            SendTelemetryAction = (TLMActions)reader.ReadByte();
            // The key and action sit at the same offsets in every version, and only the recipient
            // block after them changed in version 3.
            if(version < 3)
            {
                oldDeserialize(reader, version);
                return;
            }
            Recipients.Deserialize(reader);
        }

        private void oldDeserialize(BinaryReader reader, byte version)
        {
            // Cleared before the old layout is read so that recipients left from an earlier read
            // are not mixed in.
            Recipients.Clear();
            Recipients.Radios.Deserialize(reader);

            var groupIdDeserial = new List<int>();
            groupIdDeserial.Deserialize(reader);
            foreach (var id in groupIdDeserial)
            {
                // Old streams held only group ids, so each one becomes a RadioGroupEx built with
                // Guid.Empty and 0 for its other arguments.
                Recipients.RadioGroups.Add(new RadioGroupEx(id, Guid.Empty, 0));
            }

            // A version 1 stream has no sender flag, so SenderAsRecipient is not read from it.
            if (version > 1)
            {
                Recipients.SenderAsRecipient = reader.ReadBoolean();
            }
        }
    }
}
