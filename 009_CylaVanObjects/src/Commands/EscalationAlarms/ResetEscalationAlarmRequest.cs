/*
 * Resets an escalation alarm, sending its Guid as 16 raw bytes followed by a length-prefixed
 * comment string.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.EscalationAlarms
{
    public class ResetEscalationAlarmRequest : RequestBase
    {
        public string Comment { get; set; } = string.Empty;


        public ResetEscalationAlarmRequest()
        {
        }

        public ResetEscalationAlarmRequest(Guid alarmId)
        {
            AlarmId = alarmId;
        }

        public override CommandEnum Command => CommandEnum.ResetEscalationAlarm;

        public Guid AlarmId { get; private set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(AlarmId.ToByteArray());
            // BinaryWriter.Write throws on a null string, so a null comment is sent as empty.
            writer.Write(Comment ?? string.Empty);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // The Guid is read first, matching the write order.
            AlarmId = new Guid(reader.ReadBytes(16));
            Comment = reader.ReadString();
        }
    }
}
