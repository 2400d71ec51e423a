/*
 * Event action that carries a single alarm name. It is stored as a version byte followed by the
 * name as a BinaryWriter length-prefixed string, and serialize and deserialize must keep that same
 * order.
 */
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionAlarm : EventAction
    {
        private const byte C_VERSION = 1;

        public string AlarmName
        {
            get { return m_alarmName; }
            set { m_alarmName = value; }
        } private string m_alarmName = string.Empty;

        public EventActionAlarm()
        {
        }

        public EventActionAlarm(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ActionType EventType
        {
            get
            {
                return ActionType.Alarm;
            }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(m_alarmName);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Only version 1 exists, so the byte is consumed and ignored, which leaves the reader
            // at the start of the name string.
            reader.ReadByte(); //version
            m_alarmName = reader.ReadString();
        }
    }
}
