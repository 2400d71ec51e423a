/*
 * Resets an alarm on one SOS call box, sending the box id, alarm code and message as three
 * strings.
 */
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.MapObjects.SosCallBox
{
    public class ResetAlarmRequest : RequestBase
    {
        /// <summary>
        /// All three start empty, so unset fields serialize as empty strings rather than making
        /// BinaryWriter.Write throw.
        /// </summary>
        string m_callBoxId = string.Empty;
        string m_alarmCode = string.Empty;
        string m_message = string.Empty;


        public ResetAlarmRequest() { }

        /// <summary>
        /// The constructor takes the message before the alarm code, but the wire order is id, code,
        /// message.
        /// </summary>
        public ResetAlarmRequest(string callboxId, string message, string alarmCode)
        {
            m_callBoxId = callboxId;
            m_alarmCode = alarmCode;
            m_message = message;
        }


        public override CommandEnum Command => CommandEnum.SosCallBoxResetAlarm;
        public string CallBoxId { get => m_callBoxId; set => m_callBoxId = value; }
        public string AlarmCode { get => m_alarmCode; set => m_alarmCode = value; }
        public string Message { get => m_message; set => m_message = value; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_callBoxId);
            writer.Write(m_alarmCode);
            writer.Write(m_message);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_callBoxId = reader.ReadString();
            m_alarmCode = reader.ReadString();
            m_message = reader.ReadString();
        }
    }
}
