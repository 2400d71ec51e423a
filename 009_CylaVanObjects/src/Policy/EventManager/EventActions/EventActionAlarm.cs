/*
 * Holds the alarm name for an alarm action and stores it in a binary form: a version byte followed
 * by the name as a length-prefixed string.
 */
using System.IO;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionAlarm : EventAction
    {
        private const byte C_VERSION = 1;
        private string m_alarmName = string.Empty;

        public string AlarmName
        {
            get { return m_alarmName; }
            set { m_alarmName = value; }
        }

        public EventActionAlarm()
        {
        }

        public EventActionAlarm(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType
        {
            get { return ActionType.Alarm; }
        }


        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // BinaryWriter throws on a null string, so AlarmName must not be set to null before
            // writing.
            writer.Write(m_alarmName);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The version byte is read only to advance the stream; its value does not change what
            // is read next.
            reader.ReadByte();
            m_alarmName = reader.ReadString();
        }
    }
}
