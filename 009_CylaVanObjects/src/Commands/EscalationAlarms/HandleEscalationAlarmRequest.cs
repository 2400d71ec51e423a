/*
 * Marks an escalation alarm as handled by sending its Guid as the raw 16 bytes from ToByteArray.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.EscalationAlarms
{
    public class HandleEscalationAlarmRequest : RequestBase
    {
        public HandleEscalationAlarmRequest()
        {
        }

        public HandleEscalationAlarmRequest(Guid alarmId)
        {
            AlarmId = alarmId;
        }

        public override CommandEnum Command => CommandEnum.HandleEscalationAlarm;

        public Guid AlarmId { get; private set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(AlarmId.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            // If fewer than 16 bytes remain, ReadBytes returns a shorter array and the Guid
            // constructor throws ArgumentException.
            AlarmId = new Guid(reader.ReadBytes(16));
        }
    }
}
