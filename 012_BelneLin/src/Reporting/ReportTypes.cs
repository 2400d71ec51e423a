/*
 * Declares report column value kinds, report identifiers with many alias names, a recordset event
 * delegate, and report states. ReportEnum is short-backed. Its canonical members run from 0 to 57,
 * and the aliases only reuse those numbers.
 */
namespace BelneLin.Reporting
{
    /// <summary>
    /// Numbering starts at 1, so 0 names no column type. DateTime and Datetime differ only by case
    /// and share the value 9.
    /// </summary>
    public enum ReportColumnTypes : byte
    {
        Boolean = 1,
        Integer = 2,
        Short = 3,
        Long = 4,
        Byte = 5,
        String = 6,
        Array = 7,
        Double = 8,
        Datetime = 9,
        TimeSpan = 10,
        Guid = 11,
        DateTime = Datetime,
    }

    /// <summary>
    /// Numbers are explicit and run without gaps from 0 to 57; add new reports at the end.
    /// </summary>
    public enum ReportEnum : short
    {
        /// <summary>
        /// Every member has an explicit value, so reordering lines keeps the numbers. Following the
        /// stated rule, the next new report would be 58.
        /// </summary>
        NotifyMessagesByFilter = 0,
        DeviceStatusByFilter = 1,
        UserMessagesByFilter = 2,
        GPSByFilter = 3,
        GPSRegion = 4,
        GPSTraceDetail = 5,
        GPSTraceSummary = 6,
        GPSSpeed = 7,
        Beacon = 8,
        BeaconSummary = 9,
        RegisteredDevices = 10,
        ActiveDevices = 11,
        QueryNotifyMessages = 12,
        QueryTransmits = 13,
        JobTicketing = 14,
        JobTicketsChangeStatus = 15,
        Routes = 16,
        DevicesIdleTime = 17,
        DevicesIdleTimeDetail = 18,
        RadioAllocation = 19,
        RadioLocks = 20,
        CrossPatchActivity = 21,
        ExportExtendedNotes = 22,
        UserConnectionHistory = 23,
        Telemetry = 24,
        RadioUsersByChannel = 25,
        BeaconsByRadio = 26,
        DeviceActivity = 27,
        UnregisteredDevices = 28,
        FullMovement = 29,
        GeoFenceZoneSpeed = 30,
        JobTicketAssignments = 31,
        Management = 32,
        ChannelChange = 33,
        GPSAvailability = 34,
        BeaconHistory = 35,
        LoneWorkerActivity = 36,
        CanLogNumeric = 37,
        CanLogMessages = 38,
        QueryLostDevices = 39,
        GPSOnDate = 40,
        DeviceRadioActivity = 41,
        SpeedLimitExceedDetail = 42,
        SpeedLimitExceedExtended = 43,
        NotReturnedRadios = 44,
        JobStatusInterval = 45,
        RequestToTalk = 46,
        EscalationAlarms = 47,
        OnlineRadiosSummary = 48,
        OnlineRadiosSummaryExtended = 49,
        UnvisitedBeacons = 50,
        EmergencyPhoneCallsSummary = 51,
        DevicesStatus = 52,
        RegionMonitor = 53,
        DriveActivityDetail = 54,
        GpsLogs = 55,
        GpsTraceDetailExport = 56,
        RegionStayingDetailed = 57,

        /// <summary>
        /// The names the report factory and the web console use for the reports above.
        /// </summary>
        Messages = NotifyMessagesByFilter,
        /// <summary>
        /// An alias adds a name but no number, and several names can share one value. For example,
        /// IdleTimeReport and IdleTime are both 17, and NotActivities and DeviceIdleTimeDetail are
        /// both 18. Enum.Parse accepts any of these names and yields the shared number.
        /// </summary>
        NotifyMessagesByFilterReport = NotifyMessagesByFilter,
        DeviceStatus = DeviceStatusByFilter,
        LogMessages = UserMessagesByFilter,
        GPS = GPSByFilter,
        GpsByFilter = GPSByFilter,
        GpsRegions = GPSRegion,
        /// <summary>
        /// TraceForeport is 5, the same as GPSTraceDetail. GroupTrace is 6, the same as
        /// GPSTraceSummary.
        /// </summary>
        TraceForeport = GPSTraceDetail,
        GroupTrace = GPSTraceSummary,
        Speed = GPSSpeed,
        DevicesActivity = ActiveDevices,
        NotifyMessagesReport = QueryNotifyMessages,
        Transmits = QueryTransmits,
        JobTickets = JobTicketing,
        JobTicketStateDuration = JobTicketsChangeStatus,
        Route = Routes,
        IdleTimeReport = DevicesIdleTime,
        IdleTime = DevicesIdleTime,
        NotActivities = DevicesIdleTimeDetail,
        DeviceIdleTimeDetail = DevicesIdleTimeDetail,
        CrossPatch = CrossPatchActivity,
        UserConnection = UserConnectionHistory,
        UserChannelsAnalisis = RadioUsersByChannel,
        DeviceBeaconSummary = BeaconsByRadio,
        /// <summary>
        /// User_Activity is 29 (FullMovement) and Talkgroup is 33 (ChannelChange).
        /// </summary>
        User_Activity = FullMovement,
        Talkgroup = ChannelChange,
        GPSAvailabilityReport = GPSAvailability,
        BeacomReportExtended = BeaconHistory,
        LoneWorker = LoneWorkerActivity,
        CanLog = CanLogNumeric,
        LostDevices = QueryLostDevices,
        SpeedExceededReport = SpeedLimitExceedDetail,
        SpeedExceededReportExtended = SpeedLimitExceedExtended,
        SpeedExceededExtended = SpeedLimitExceedExtended,
        JobTicketStateDurationSummary = JobStatusInterval,
        JobTicketStatusInterval = JobStatusInterval,
        NotReturnedRadiosReport = NotReturnedRadios,
        RequestToTalkReport = RequestToTalk,
        EscalationAlarmReport = EscalationAlarms,
        OnlineRadiosSummaryReport = OnlineRadiosSummary,
        OnlineRadiosSummaryExtendedReport = OnlineRadiosSummaryExtended,
        UnvisitedBeaconsReport = UnvisitedBeacons,
        EmergencyPhoneCallsSummaryReport = EmergencyPhoneCallsSummary,
    }

    /// <summary>
    /// Handlers receive the raising object and a ReportRecordsetUnboundDataEventArgs.
    /// </summary>
    public delegate void ReportRecordsetUnboundDataEventHandler(object sender, ReportRecordsetUnboundDataEventArgs args);

    /// <summary>
    /// Done and Ready both equal Finish (2), so state == ReportState.Ready is the same test as
    /// state == ReportState.Finish.
    /// </summary>
    public enum ReportState : int
    {
        None = 0,
        Process = 1,
        Finish = 2,
        Done = Finish,
        Ready = Finish,
    }
}
