/*
 * Defines NotifyClass, a flag set of notification categories, and NotifyTypes, a plain list of
 * specific notification codes grouped into numeric ranges. Server and station events lie below 20,
 * system events at 20 and above, messaging from 100, calls from 200, configuration changes from
 * 301, policy events from 500, and external notifications and radio control from 600. Telemetry,
 * geofencing and other operational codes start at 700, and user and room events at 1000. Both
 * enums end with aliases.
 */
using System;

namespace CylaVan.Objects.Messages
{
    /// <summary>
    /// Each category is its own bit, from 0x01 to 0x2000, so several can be combined, e.g. Location
    /// | Alarm is 0x2008.
    /// </summary>
    [Flags]
    public enum NotifyClass
    {
        Registration = 0x01,
        Telemetry = 0x02,
        TextMessages = 0x04,
        Location = 0x08,
        System = 0x10,
        Voice = 0x20,
        User = 0x40,
        DispatcherActivity = 0x80,
        RadioActivity = 0x100,
        AC = 0x200,
        CTech = 0x400,
        EntranceIntercomAccessAC = 0x800,
        EntranceSentinelAccessAC = 0x1000,
        Alarm = 0x2000,
        /// <summary>
        /// From here the names add no bits; each aliases a category above, e.g. Telemetria and
        /// Telematics both equal Telemetry (0x02), and Error equals System (0x10).
        /// </summary>
        Register = Registration,
        Telemetria = Telemetry,
        Telematics = Telemetry,
        Text = TextMessages,
        TextMessage = TextMessages,
        Message = TextMessages,
        Call = Voice,
        Audio = Voice,
        Operator = DispatcherActivity,
        Error = System,
    }

    /// <summary>
    /// Not a flag set. Values are explicit and sparse, so gaps such as 12 to 19 have no name, and a
    /// new code needs a number not already taken.
    /// </summary>
    public enum NotifyTypes
    {
        Unknown = 0,
        ServerStart = 1,
        ServerStop = 2,
        ServerStartError = 3,
        MasterStationConnected = 4,
        MasterStationDisconnected = 5,
        MasterStationConnectionError = 6,
        NonMasterStationConnected = 7,
        NonMasterStationDisconnected = 8,
        NonMasterStationConnectionError = 9,
        ChannelZoneChange = 10,
        MasterAlarm = 11,

        /// <summary>
        /// System event codes run from 20 to 29, with SystemEventMaxValue at 50 after them; 30 to
        /// 49 are unnamed.
        /// </summary>
        SystemEvent = 20,
        SystemEventConnectionLost = 21,
        SystemEventConnectionRestore = 22,
        SystemEventReserveOn = 23,
        SystemEventReserveOff = 24,
        SystemEventLicenseError = 25,
        SystemEventLicenseRestore = 26,
        SystemEventModbusConnectionLost = 27,
        SystemEventModbusConnectionRestore = 28,
        SystemEventLicenseExpires = 29,
        SystemEventMaxValue = 50,

        /// <summary>
        /// Messaging codes; 105 to 109 and 112 to 119 are unused.
        /// </summary>
        TextMessageSend = 100,
        TextMessageReceive = 101,
        GpsStartError = 102,
        TextMessageInternal = 103,
        PushMessageSend = 104,
        WorkflowCommandSend = 110,
        WorkflowEventReceive = 111,
        ExtendedTextMessageSend = 120,
        ExtendedTextMessageReceive = 121,
        EmergencyAlarm = 122,

        /// <summary>
        /// Call codes 200 to 209; HoldCall, Intercom and SIPCall at the end alias 200, 206 and 207.
        /// </summary>
        CallDecine = 200,
        CallBroadcast = 201,
        CallGroup = 202,
        CallPrivate = 203,
        CallRemote = 204,
        CallEmergency = 205,
        CallIntercom = 206,
        CallSip = 207,
        CallConference = 208,
        CallVideo = 209,

        /// <summary>
        /// Configuration codes come in delete, update, create order, e.g. devices 301 to 303 and
        /// groups 311 to 313. Policies add activate and deactivate at 344 and 345, and codes 373 to
        /// 376 break the pattern inside this range.
        /// </summary>
        ConfigDeleteDevice = 301,
        ConfigUpdateDevice = 302,
        ConfigCreateDevice = 303,
        ConfigDeleteGroup = 311,
        ConfigUpdateGroup = 312,
        ConfigCreateGroup = 313,
        ConfigDeleteLogicGroup = 314,
        ConfigUpdateLogicGroup = 315,
        ConfigCreateLogicGroup = 316,
        ConfigDeleteUserGroup = 317,
        ConfigUpdateUserGroup = 318,
        ConfigCreateUserGroup = 319,
        ConfigDeleteMapObj = 321,
        ConfigUpdateMapObj = 322,
        ConfigCreateMapObj = 323,
        ConfigDeleteUser = 331,
        ConfigUpdateUser = 332,
        ConfigCreateUser = 333,
        ConfigDeleteUserRole = 334,
        ConfigUpdateUserRole = 335,
        ConfigCreateUserRole = 336,
        ConfigDeletePolicy = 341,
        ConfigUpdatePolicy = 342,
        ConfigCreatePolicy = 343,
        ConfigActivatePolicy = 344,
        ConfigDeativatePolicy = 345,
        ConfigCreateScheduledTask = 350,
        ConfigUpdateScheduledTask = 351,
        ConfigDeleteScheduledTask = 352,
        ConfigCreateCrossPatch = 360,
        ConfigUpdateCrossPatch = 361,
        ConfigDeleteCrossPatch = 362,
        ConfigEnableCrossPatch = 363,
        ConfigDisableCrossPatch = 364,
        ConfigDeleteBeacon = 370,
        ConfigUpdateBeacon = 371,
        ConfigCreateBeacon = 372,
        BeaconDetected = 373,
        BeaconLost = 374,
        BeaconAlarm = 375,
        LANRINIXRemoteLocker = 376,
        ConfigDeleteProfile = 377,
        ConfigUpdateProfile = 378,
        ConfigCreateProfile = 379,
        ConfigDeleteRadioUser = 381,
        ConfigUpdateRadioUser = 382,
        ConfigCreateRadioUser = 383,

        /// <summary>
        /// The only code in the 400 range.
        /// </summary>
        AudioMessageNotSent = 400,

        /// <summary>
        /// Policy codes are 500 to 503 and 510.
        /// </summary>
        PolicyError = 500,
        PolicyEvent = 501,
        PolicyStartStop = 502,
        PolicyLoneWorkerDispatcher = 503,
        ScheduledTaskError = 510,

        /// <summary>
        /// 600 to 604 cover external notification outcomes; radio control codes follow at 610 to
        /// 617, and PolicySignOut stands apart at 650.
        /// </summary>
        ExternalNotification_ConfigError = 600,
        ExternalNotification_SendError = 601,
        ExternalNotification_RecieveError = 602,
        ExternalNotification_RecieveSuccess = 603,
        ExternalNotification_SendSuccess = 604,
        LockRadio = 610,
        UnlockRadio = 611,
        DeferredLockRadio = 612,
        ResetMasterStation = 613,
        PresenceInNetwork = 614,
        CallAlert = 615,
        KillRadio = 616,
        FastRadioAllocationError = 617,
        PolicySignOut = 650,

        /// <summary>
        /// Telemetry codes 700 to 704; 705 to 707 are unused before the geofencing codes at 708.
        /// </summary>
        TelemetryQueryStatus = 700,
        TelemetryReceiveStatusText = 701,
        TelemetrySend = 702,
        TelemetryReceive = 703,
        TelemetryReceiveStatus = 704,
        GeofencingDeviceEnterBeacon = 708,
        GeofencingDeviceLeaveBeacon = 709,
        GeofencingDeviceEnterRegion = 710,
        GeofencingDeviceLeaveRegion = 711,
        GeofencingSpeed = 712,
        GeofencingIdle = 713,
        JobTicketCreated = 714,
        JobTicketChanged = 715,
        JobTicketDeleted = 716,
        SwiftConfigurationCreated = 720,
        SwiftConfigurationChanged = 721,
        SwiftConfigurationDeleted = 722,
        SwiftEventProfileCreated = 723,
        SwiftEventProfileChanged = 724,
        SwiftEventProfileDeleted = 725,
        SwiftEventReceived = 726,
        SwiftEventSend = 727,
        /// <summary>
        /// Route, tag, tag supervisor and RF reader codes keep the delete, update, create order
        /// used in the 300 range.
        /// </summary>
        ConfigDeleteRoute = 730,
        ConfigUpdateRoute = 731,
        ConfigCreateRoute = 732,
        BeaconAvailabilityLost = 735,
        BeaconAvailabilityRestored = 736,
        EventManagementMessage = 740,
        ConfigDeleteTag = 741,
        ConfigUpdateTag = 742,
        ConfigCreateTag = 743,
        ConfigDeleteTagSupervisor = 744,
        ConfigUpdateTagSupervisor = 745,
        ConfigCreateTagSupervisor = 746,
        ConfigDeleteRfReader = 747,
        ConfigUpdateRfReader = 748,
        ConfigCreateRfReader = 749,
        TagManagement = 750,
        StatusSend = 755,
        StatusReceive = 756,
        DispatcherGeneratesReport = 760,
        DispatcherSavesReport = 761,
        DispatcherGeneratesRoute = 762,
        DispatcherLogon = 763,
        DispatcherLogoff = 764,
        DevicesLinked = 770,
        DevicesUnlinked = 771,

        /// <summary>
        /// A block of consecutive codes from 1000 to 1013.
        /// </summary>
        User = 1000,
        ArmingState = 1001,
        ExceptionOnServer = 1002,
        NetworkConnectionState = 1003,
        OverspeedRepeated = 1004,
        OverspeedWarning = 1005,
        RepeatConditionNotAvailableInZone = 1006,
        ThreatControlViolation = 1007,
        VideoRoomAdd = 1008,
        VoiceRoomActivated = 1009,
        VoiceRoomAdd = 1010,
        VoiceRoomDeactivated = 1011,
        VoiceRoomDelete = 1012,
        VoiceRoomUpdated = 1013,
        /// <summary>
        /// None aliases Unknown (0), so a default NotifyTypes value reads as either name.
        /// </summary>
        None = Unknown,
        HoldCall = CallDecine,
        Intercom = CallIntercom,
        SIPCall = CallSip,
    }
}
