/*
 * Outgoing command that clears an alarm on a call box. It carries the alarm code and reset time;
 * GetText builds its text, and the alarm code is serialized after the base fields.
 */
using GALVETIX.Time;
using System.IO;

namespace CylaVan.Objects.Map.SosCallBox
{
    public class ResetAlarm : BaseSosCallBoxOutgoing
    {
        public string AlarmCode { get; private set; } = string.Empty;

        public ResetAlarm(BinaryReader reader) : base(reader) { }

        public ResetAlarm(string boxNumber, string alarmCode, DateTimeEx resetTime) : base(boxNumber)
        {
            this.AlarmCode = alarmCode;
            m_date = resetTime;
        }

        public override string CommandType => "ALRM";
        public override string CommandSubType => "RSET";

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(AlarmCode);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            AlarmCode = reader.ReadString();
        }

        public override string GetText()
        {
            // Produces "ALRM,RSET,<code>,<14-digit time>", using the digit format that
            // DateTimeParser.Parse accepts.
            return $"{this.CommandType},{this.CommandSubType},{AlarmCode},{DateTimeParser.CreateString(m_date)}";
        }
    }
}
