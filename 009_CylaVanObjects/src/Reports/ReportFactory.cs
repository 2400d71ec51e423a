/*
 * Maps a ReportEnum value to a new report object with the given name, which defaults to an empty
 * string. Most branches pass the enum value into the report's constructor, so one class can serve
 * several report types and tell them apart by that value. A few classes take only the name. Any
 * value that has no case gives null, so callers must check the result before using it.
 */
using BelneLin.Reporting;
using CylaVan.Objects.Reporting;
namespace CylaVan.Objects.Reports
{
	/// <summary>
	/// Report factory
	/// </summary>
	public static class ReportFactory
	{
		/// <summary>
		/// Creates a report of the specified type
		/// </summary>
		/// <param name="reptype">report type</param>
		/// <param name="name">report name</param>
		/// <returns></returns>
		public static ReportBase CreateReport(ReportEnum reptype, string name = "")
		{
			// Each call builds a fresh instance; nothing is cached, so two calls with the same
			// arguments return separate objects.
			switch (reptype)
			{
				case ReportEnum.Messages:
					return new NotifyMessagesByFilterReport(ReportEnum.Messages, name);
				case ReportEnum.DeviceStatus:
					return new DeviceStatusByFilterReport(ReportEnum.DeviceStatus, name);
				case ReportEnum.LogMessages:
					return new UserMessagesByFilterReport(ReportEnum.LogMessages, name);
				case ReportEnum.DeviceActivity:
					return new DeviceRadioActivityReport(ReportEnum.DeviceActivity, name);
				case ReportEnum.GPS:
					return new GPSByFilterReport(ReportEnum.GPS, name);
				case ReportEnum.GPSOnDate:
					return new GPSOnDateReport(ReportEnum.GPSOnDate, name);
				case ReportEnum.TraceForeport:
					return new GPSTraceDetailReport(ReportEnum.TraceForeport, name);
				case ReportEnum.GroupTrace:
					return new GPSTraceSummaryReport(ReportEnum.GroupTrace, name);
				case ReportEnum.Speed:
					return new GPSSpeedReport(ReportEnum.Speed, name);
				case ReportEnum.GPSRegion:
					return new GPSRegionReport(ReportEnum.GPSRegion, name);
				case ReportEnum.Beacon:
					return new BeaconReport(ReportEnum.Beacon, name);
				// BeaconReport also serves DeviceBeaconSummary and BeacomReportExtended further
				// down. All four beacon types share this class and differ only by the enum value
				// passed in, so a change to BeaconReport affects each of them.
				case ReportEnum.BeaconSummary:
					return new BeaconReport(ReportEnum.BeaconSummary, name);
				case ReportEnum.RegisteredDevices:
					return new RegisteredDevicesReport(ReportEnum.RegisteredDevices, name);
				case ReportEnum.DevicesActivity:
					return new ActiveDevicesReport(ReportEnum.DevicesActivity, name);
				case ReportEnum.IdleTimeReport:
					return new DevicesIdleTimeReport(ReportEnum.IdleTimeReport, name);
				// The same class as IdleTimeReport, told apart by the enum value it receives.
				case ReportEnum.NotActivities:
					return new DevicesIdleTimeReport(ReportEnum.NotActivities, name);
				case ReportEnum.RadioAllocation:
					return new RadioAllocationReport(ReportEnum.RadioAllocation, name);
				case ReportEnum.RadioLocks:
					return new RadioLocksReport(ReportEnum.RadioLocks, name);
				case ReportEnum.CrossPatch:
					return new CrossPatchActivityReport(ReportEnum.CrossPatch, name);
				case ReportEnum.JobTickets:
					return new JobTicketingReport(ReportEnum.JobTickets, name);
				case ReportEnum.JobTicketStateDuration:
					return new JobTicketsChangeStatusReport(ReportEnum.JobTicketStateDuration, name);
				// This constructor takes only the name, so the report type is not passed in from
				// here.
				case ReportEnum.JobTicketStateDurationSummary:
					return new JobTicketStatusInterval(name);
				case ReportEnum.Route:
					return new RoutesReport(ReportEnum.Route, name);
				case ReportEnum.Transmits:
					return new TransmitsReport(ReportEnum.Transmits, name);
				case ReportEnum.UserConnection:
					return new UserConnectionHistoryReport(ReportEnum.UserConnection, name);
				case ReportEnum.Telemetry:
					return new TelemetryReport(ReportEnum.Telemetry, name);
				case ReportEnum.UserChannelsAnalisis:
					return new RadioUsersByChannel(ReportEnum.UserChannelsAnalisis, name);
				case ReportEnum.DeviceBeaconSummary:
					return new BeaconReport(ReportEnum.DeviceBeaconSummary, name);
				case ReportEnum.DevicesStatus:
					return new DeviceActivityReport(ReportEnum.DevicesStatus, name);
				case ReportEnum.UnregisteredDevices:
					return new UnregisteredDevices(ReportEnum.UnregisteredDevices, name);
				case ReportEnum.User_Activity:
					return new FullMovementReport(ReportEnum.User_Activity, name);
				// RegionMonitor reuses GPSRegionReport, the class used for GPSRegion above, with a
				// different enum value.
				case ReportEnum.RegionMonitor:
					return new GPSRegionReport(ReportEnum.RegionMonitor, name);
				case ReportEnum.JobTicketAssignments:
					return new JobTicketAssignmentsReport(ReportEnum.JobTicketAssignments, name);
				case ReportEnum.Talkgroup:
					return new ChannelChangeReport(ReportEnum.Talkgroup, name);
				case ReportEnum.GPSAvailabilityReport:
					return new GPSAvailabilityReport(ReportEnum.GPSAvailabilityReport, name);
				case ReportEnum.BeacomReportExtended:
					return new BeaconReport(ReportEnum.BeacomReportExtended, name);
				case ReportEnum.LoneWorker:
					return new LoneWorkerActivityReport(ReportEnum.LoneWorker, name);
				case ReportEnum.CanLog:
					return new CanLogReport(ReportEnum.CanLog, name);
				case ReportEnum.CanLogMessages:
					return new CanLogMessagesReport(ReportEnum.CanLogMessages, name);
				case ReportEnum.LostDevices:
					return new LostDevicesReport(ReportEnum.LostDevices, name);
				// From here on, several reports are created from the name alone;
				// RequestToTalkReport is the exception and still receives its enum value.
				case ReportEnum.SpeedExceededReport:
					return new SpeedExceededReport(name);
				case ReportEnum.SpeedExceededReportExtended:
					return new SpeedExceededReportExtended(name);
				case ReportEnum.NotReturnedRadiosReport:
					return new NotReturnedRadiosReport(name);
				case ReportEnum.RequestToTalkReport:
					return new RequestToTalkReport(ReportEnum.RequestToTalkReport, name);
				case ReportEnum.EscalationAlarmReport:
					return new EscalationAlarmReport(name);
				case ReportEnum.OnlineRadiosSummaryReport:
					return new OnlineRadiosSummaryReport(name);
				case ReportEnum.OnlineRadiosSummaryExtendedReport:
					return new OnlineRadiosSummaryExtendedReport(name);
				case ReportEnum.UnvisitedBeaconsReport:
					return new UnvisitedBeaconsReport(name);
				case ReportEnum.EmergencyPhoneCallsSummaryReport   :
					return new EmergencyPhoneCallsSummaryReport(name);
				// Unmapped enum values, including any added to ReportEnum without a case here, end
				// up here and give null rather than an exception.
				default:
					return null;
			}
		}
	}
}
