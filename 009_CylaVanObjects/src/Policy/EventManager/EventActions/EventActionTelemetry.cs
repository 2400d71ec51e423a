/*
 * Describes a telemetry action with a key byte, a TLMActions value and a recipient set. Version 3
 * is written as version byte, key, action byte, then the block produced by
 * ActionRecipients.Serialize. Every version places key and action first, so reading takes them
 * before branching: version 3 and above read the recipient block, and older streams go through
 * oldDeserialize.
 */
using System.IO;
using CylaVan.Objects.Telemetry;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policy.EventManager.EventActions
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

            if (version < 3)
            {
                oldDeserialize(reader, version);
                return;
            }

            Recipients.Deserialize(reader);
        }


        /// <summary>
        /// Older layouts store the radio list, then the group list, and from version 2 a
        /// sender-as-recipient flag. A version 1 stream has no flag, so SenderAsRecipient is not
        /// read.
        /// </summary>
        private void oldDeserialize(BinaryReader reader, byte version)
        {
            Recipients.Clear();

            Recipients.Radios.Deserialize(reader);
            Recipients.RadioGroups.Deserialize(reader);

            if (version > 1)
                Recipients.SenderAsRecipient = reader.ReadBoolean();
        }
    }
}
