/*
 * Byte codes for event sources, numbered consecutively from TextMessage at 1 to CallTranscription
 * at 39.
 */
using System;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public enum EventSourceType : byte
    {
        TextMessage = 1,

        Telemetry,

        Dtmf,

        ComPort,

        ExternalConnection,

        Alarm,

        RadioState,

        Email,

        SwiftEvent,

        SystemEvent,

        DispatcherLoneWorkerAlarm,

        CustomEvent,

        TagManagementEvent,

        RadioAllocation,

        Delivery,

        GeofencingRule,

        JobTicketStatusChanged,

        ModbusSlave,

        ModbusMaster,

        RadioStatus,

        Sms,

        ScadaEvent,

        RouteEvents,

        ScadaThreshold,

        AlarmReset,

        Timer,

        PttEvent,

        /// <summary>
        /// Removing SipCall would renumber every later member, e.g. Call would drop from 35 to 34;
        /// the attribute points callers to Call instead.
        /// </summary>
        [Obsolete("Use Call instead")]
        SipCall,

        LocationOutdated,

        Scheduler,

        TiedBeaconLost,

        BatteryDischarge,

        SystemChanged,

        DiskSpace,
        Call,
        ActiveGroupChanged,
        LicenseExpiration,
        AlarmEscalation,
        CallTranscription,
    }
}
