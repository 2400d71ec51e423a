/*
 * Declares enums used by event sources: comparison operators, sign-in kinds, the source type of an
 * event and device states.
 */
using System;
using System.ComponentModel;

namespace CylaVan.Objects.Policy.EventManager.EventSources
{
    /// <summary>
    /// Values start at 1. Each Description attribute holds the operator symbol, which can be read
    /// back by reflection on the field.
    /// </summary>
    public enum comparisonSign
    {
        [Description("<")]
        less = 1,
        [Description(">")]
        more = 2,
        [Description("=")]
        equals = 3,
        [Description(">=")]
        moreOrEquals = 4,
        [Description("<=")]
        lessOrEquals = 5,
    }

    /// <summary>
    /// Тип события
    /// </summary>
    public enum SignKind
    {
        SignIn = 1,
        SignOut = 2,
        FailedSignIn = 3
    }


    /// <summary>
    /// Byte-backed, with values 1 through 36.
    /// </summary>
    public enum EventSourceType : byte
    {
        TextMessage = 1,
        Telemetry = 2,
        Dtmf = 3,
        ComPort = 4,
        ExternalConnection = 5,
        Alarm = 6,
        RadioState = 7,
        Email = 8,
        SwiftEvent = 9,
        SystemEvent = 10,
        DispatcherLoneWorkerAlarm = 11,
        CustomEvent = 12,
        TagManagementEvent = 13,
        RadioAllocation = 14,
        Delivery = 15,
        GeofencingRule = 16,
        JobTicketStatusChanged = 17,
        ModbusSlave = 18,
        ModbusMaster = 19,
        RadioStatus = 20,
        Sms = 21,
        ScadaEvent = 22,
        RouteEvents = 23,
        ScadaThreshold = 24,
        AlarmReset = 25,
        Timer = 26,
        PttEvent = 27,
        /// <summary>
        /// Marked obsolete in favour of Call, so any use of SipCall is flagged as obsolete; the
        /// value 28 stays defined.
        /// </summary>
        [Obsolete("Use Call instead")]
        SipCall = 28,
        LocationOutdated = 29,
        Scheduler = 30,
        TiedBeaconLost = 31,
        BatteryDischarge = 32,
        SystemChanged = 33,
        DiskSpace = 34,
        Call = 35,
        ActiveGroupChanged = 36
    }

    /// <summary>
    /// Values start at 1 and come in opposite pairs: Offline/Online, GpsFixed/GpsLost,
    /// BeaconDetected/BeaconLost.
    /// </summary>
    public enum EventState
    {
        Offline = 1,
        Online = 2,
        GpsFixed = 3,
        GpsLost = 4,
        BeaconDetected = 5,
        BeaconLost = 6
    }
}
