// Older copies of ReportEnum and ReportState, moved here out of ReportBase.cs: 012's
// BelneLin.Reporting copies are fuller and are the ones built. Not built.
namespace CylaVan.Objects.Reporting
{
	/// <summary>
	/// Values are stored as short and sent by ordinal, so new members go at the end; inserting or
	/// reordering shifts every later value.
	/// </summary>
	public enum ReportEnum : short
	{
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		NotifyMessagesByFilter,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		DeviceStatusByFilter,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		UserMessagesByFilter,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		GPSByFilter,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		GPSRegion,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		GPSTraceDetail,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		GPSTraceSummary,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		GPSSpeed,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		Beacon,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		BeaconSummary,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		RegisteredDevices,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		ActiveDevices,

		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		QueryNotifyMessages,
		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		QueryTransmits,

		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		JobTicketing,

		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		JobTicketsChangeStatus,

		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		Routes,

		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		DevicesIdleTime,

		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		DevicesIdleTimeDetail,

		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		RadioAllocation,

		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		RadioLocks,

		/// <summary> Make sure to update the commEd in DeviceReport if this is changed </summary>
		CrossPatchActivity,

		ExportExtendedNotes,
	}

	public enum ReportState
	{
		None,
		Process,
		Finish
	}
}
