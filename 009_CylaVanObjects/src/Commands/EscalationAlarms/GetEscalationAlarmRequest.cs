/*
 * Requests an escalation alarm through the generic base request keyed by Guid, adding only its
 * command code.
 */
using System;
using CylaVan.Objects.Alarms;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.EscalationAlarms
{
    public class GetEscalationAlarmRequest : BaseObjectRequest<Guid, EscalationAlarm>
    {
        public GetEscalationAlarmRequest()
        {
        }

        public GetEscalationAlarmRequest(RequestEnum requestType, EscalationAlarm obj) : base(requestType, obj)
        {
        }

        public override CommandEnum Command => CommandEnum.GetEscalationAlarm;
    }
}
