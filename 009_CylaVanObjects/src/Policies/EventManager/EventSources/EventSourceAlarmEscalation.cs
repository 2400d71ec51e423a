/*
 * Sets up an alarm-escalation trigger from an alarm name, an event ID and the finish type wanted.
 * TestAlarm checks a finished escalation against these three values. They are written and read
 * back in one fixed binary order behind a version byte.
 */
using System.ComponentModel;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceAlarmEscalation : EventSource
    {
        /// <summary>
        /// Byte-backed so each value fits the single byte written by serialize; the numeric values
        /// are what get stored.
        /// </summary>
        public enum EscalationFinishType : byte { Any = 0, Success = 1, Unsuccess = 2 };
        private const byte C_VERSION = 1;
        [CategoryLocalized(@"/Property.Category.Event", 10), Location(@"/Property.Umto.Escalation.FinishType", @"/Property.Descr.Umto.Escalation.FinishType")]
        public EscalationFinishType FinishType { get; set; } = EscalationFinishType.Unsuccess;
        [CategoryLocalized(@"/Property.Category.Event", 10), Location(@"/Property.Alarm.Name", @"/Property.Descr.Alarm.Name")]

        public string AlarmName { get; set; } = string.Empty;


        [CategoryLocalized(@"/Property.Category.Event", 10), Location(@"/Property.Alarm.EventID", @"/Property.Descr.Alarm.EventID")]
        public int EventID { get; set; }

        public EventSourceAlarmEscalation()
        {
        }

        public EventSourceAlarmEscalation(BinaryReader reader)
            : base(reader)
        {
        }

        public override EventSourceType SourceType
        {
            get { return EventSourceType.AlarmEscalation; }
        }

        public override string Description
        {
            get
            {
                return AlarmName;
            }
        }

        /// <summary>
        /// Both the outcome and the alarm must match. With FinishType Unsuccess, a failed
        /// escalation (isSuccess false) passes the outcome test. EventID 0 accepts any alarm; any
        /// other EventID needs both eventId and alarmName to equal the stored values.
        /// </summary>
        public bool TestAlarm(bool isSuccess, int eventId, string alarmName)
        {
            bool res = FinishType == EscalationFinishType.Any
                || (isSuccess && FinishType == EscalationFinishType.Success)
                || (!isSuccess && FinishType == EscalationFinishType.Unsuccess);
            return ((EventID == 0) || (eventId == EventID && alarmName == AlarmName)) && res;
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(EventID);
            writer.Write(AlarmName);
            writer.Write((byte)FinishType);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The version byte is read only to advance the stream, and the field reads below must
            // follow the order used in serialize.
            reader.ReadByte();
            EventID = reader.ReadInt32();
            AlarmName = reader.ReadString();
            FinishType = (EscalationFinishType)reader.ReadByte();
        }
    }
}
