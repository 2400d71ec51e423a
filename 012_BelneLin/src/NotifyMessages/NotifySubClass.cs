/*
 * Defines a set of named integer codes, each tied by an attribute to a key string and the
 * Resources type. Codes are grouped into numeric bands by family: 0 for Unknown, 1 to 75 for the
 * system codes, hundreds-based bands such as 101 to 105, 201 to 222, 301 to 304, 501 to 510, 601
 * to 624, 701 to 706, 801 and 901 to 905, and thousand-range bands from 1001 to 1408 and 1500 to
 * 1804. Every member sets its value explicitly, and members are listed in ascending value order,
 * so declaration order and Enum.GetValues order agree. The type has no state or methods, and the
 * only data it carries beyond the language's enum rules is the key and Resources type attached to
 * each member.
 */
using GALVETIX.Monitoring.Objects.MVVM.Enum;
using BelneLin.Properties;

namespace BelneLin.NotifyMessages
{
	/// <summary>
	/// The underlying type is int by default and there is no Flags attribute, so values are codes,
	/// not bit masks: 1 | 2 gives 3, which reads back as SYS_ICMP rather than as a pair of
	/// subclasses. A cast from an int with no member still succeeds. It yields an unnamed value
	/// whose ToString is its digits, and Enum.IsDefined returns false for it.
	/// </summary>
	public enum NotifySubClass
	{
		#region Unknown
		/// <summary>
		/// Zero is the default of the enum, so a field or array element that is never assigned
		/// reads as Unknown. The key string and the member name are separate, so renaming one
		/// leaves the other as it is.
		/// </summary>
		[LocalizableDescription("NSC_Unknown", typeof(Resources))]
		Unknown = 0,
		#endregion

		#region System
		/// <summary>
		/// Values 1 to 3 sit below the first paired block, leaving 4 to 9 without members.
		/// </summary>
		[LocalizableDescription("NSC_SYS_DeliveryConfirm", typeof(Resources))]
		SYS_DeliveryConfirm = 1,
		[LocalizableDescription("NSC_SYS_SyncUndetect", typeof(Resources))]
		SYS_SyncUndetect = 2,
		[LocalizableDescription("NSC_SYS_ICMP", typeof(Resources))]
		SYS_ICMP = 3,

		/// <summary>
		/// From here the system band counts in tens: a request takes the round number and its
		/// answers take the next one or two. For example, SYS_RemoteMonitorRequest is 10, its
		/// success is 11 and its failure is 12. Blocks with a single response, such as 20/21, 40/41
		/// and 50/51, leave the x2 slot empty.
		/// </summary>
		[LocalizableDescription("NSC_SYS_RemoteMonitorRequest", typeof(Resources))]
		SYS_RemoteMonitorRequest = 10,
		[LocalizableDescription("NSC_SYS_RemoteMonitorResponseSuccess", typeof(Resources))]
		SYS_RemoteMonitorResponseSuccess = 11,
		[LocalizableDescription("NSC_SYS_RemoteMonitorResponseFailure", typeof(Resources))]
		SYS_RemoteMonitorResponseFailure = 12,

		[LocalizableDescription("NSC_SYS_CheckRadioRequest", typeof(Resources))]
		SYS_CheckRadioRequest = 20,
		[LocalizableDescription("NSC_SYS_CheckRadioResponse", typeof(Resources))]
		SYS_CheckRadioResponse = 21,

		[LocalizableDescription("NSC_SYS_CallAlertRequest", typeof(Resources))]
		SYS_CallAlertRequest = 30,
		[LocalizableDescription("NSC_SYS_CallAlertResponseSuccess", typeof(Resources))]
		SYS_CallAlertResponseSuccess = 31,
		[LocalizableDescription("NSC_SYS_CallAlertResponseFailure", typeof(Resources))]
		SYS_CallAlertResponseFailure = 32,

		[LocalizableDescription("NSC_SYS_EnableRadioRequest", typeof(Resources))]
		SYS_EnableRadioRequest = 40,
		[LocalizableDescription("NSC_SYS_EnableRadioResponse", typeof(Resources))]
		SYS_EnableRadioResponse = 41,

		[LocalizableDescription("NSC_SYS_DisableRadioRequest", typeof(Resources))]
		SYS_DisableRadioRequest = 50,
		[LocalizableDescription("NSC_SYS_DisableResponse", typeof(Resources))]
		SYS_DisableRadioResponse = 51,

		[LocalizableDescription("NSC_SYS_PrivateCallRequest", typeof(Resources))]
		SYS_PrivateCallRequest = 60,
		[LocalizableDescription("NSC_SYS_PrivateCallResponseSuccess", typeof(Resources))]
		SYS_PrivateCallResponseSuccess = 61,
		[LocalizableDescription("NSC_SYS_PrivateCallResponseFailure", typeof(Resources))]
		SYS_PrivateCallResponseFailure = 62,

		/// <summary>
		/// This block starts at 71 rather than 70, so its request, success and failure run is 71,
		/// 72 and 73, one above the tens layout of the earlier blocks. 74 and 75 follow in the same
		/// decade with no request and response pairing.
		/// </summary>
		[LocalizableDescription("NSC_SYS_EmergencyAlarmRequest", typeof(Resources))]
		SYS_EmergencyAlarmRequest = 71,
		[LocalizableDescription("NSC_SYS_EmergencyAlarmResponseSuccess", typeof(Resources))]
		SYS_EmergencyAlarmResponseSuccess = 72,
		[LocalizableDescription("NSC_SYS_EmergencyAlarmResponseFailure", typeof(Resources))]
		SYS_EmergencyAlarmResponseFailure = 73,
		[LocalizableDescription("NSC_SYS_OTAP", typeof(Resources))]
		SYS_OTAP = 74,
		[LocalizableDescription("NSC_SYS_EmergencyAlarm", typeof(Resources))]
		SYS_EmergencyAlarm = 75,
		#endregion

		#region ARS
		/// <summary>
		/// The ARS band occupies 101 to 105, and codes 106 to 200 have no member.
		/// </summary>
		[LocalizableDescription("NSC_ARS_Register", typeof(Resources))]
		ARS_Register = 101,
		[LocalizableDescription("NSC_ARS_AcknowledgementSuccess", typeof(Resources))]
		ARS_AcknowledgementSuccess = 102,
		[LocalizableDescription("NSC_ARS_AcknowledgementFailure", typeof(Resources))]
		ARS_AcknowledgementFailure = 103,
		[LocalizableDescription("NSC_ARS_Unregister", typeof(Resources))]
		ARS_Unregister = 104,
		[LocalizableDescription("NSC_ARS_Query", typeof(Resources))]
		ARS_Query = 105,
		#endregion

		#region GPS
		/// <summary>
		/// The GPS band starts at 201 and runs without a gap to 222 across its nested regions. The
		/// triggered-location start and stop entries list request, success and failure in
		/// consecutive numbers (204, 205, 206 and then 209, 210, 211) rather than in tens.
		/// </summary>
		[LocalizableDescription("NSC_GPS_ImmediateLocationRequest", typeof(Resources))]
		GPS_ImmediateLocationRequest = 201,
		[LocalizableDescription("NSC_GPS_ImmediateLocationReportWithData", typeof(Resources))]
		GPS_ImmediateLocationReportWithData = 202,
		[LocalizableDescription("NSC_GPS_ImmediateLocationReportNoData", typeof(Resources))]
		GPS_ImmediateLocationReportNoData = 203,
		[LocalizableDescription("NSC_GPS_TriggeredLocationStartRequest", typeof(Resources))]
		GPS_TriggeredLocationStartRequest = 204,
		[LocalizableDescription("NSC_GPS_TriggeredLocationStartAnswerSuccess", typeof(Resources))]
		GPS_TriggeredLocationStartAnswerSuccess = 205,
		[LocalizableDescription("NSC_GPS_TriggeredLocationStopAnswerFailure", typeof(Resources))]
		GPS_TriggeredLocationStartAnswerFailure = 206,
		[LocalizableDescription("NSC_GPS_TriggeredLocationReportWithData", typeof(Resources))]
		GPS_TriggeredLocationReportWithData = 207,
		[LocalizableDescription("NSC_GPS_TriggeredLocationReportNoData", typeof(Resources))]
		GPS_TriggeredLocationReportNoData = 208,
		[LocalizableDescription("NSC_GPS_TriggeredLocationStopRequest", typeof(Resources))]
		GPS_TriggeredLocationStopRequest = 209,
		[LocalizableDescription("NSC_GPS_TriggeredLocationStopAnswerSuccess", typeof(Resources))]
		GPS_TriggeredLocationStopAnswerSuccess = 210,
		[LocalizableDescription("NSC_GPS_TriggeredLocationStopAnswerFailure", typeof(Resources))]
		GPS_TriggeredLocationStopAnswerFailure = 211,
		[LocalizableDescription("NSC_GPS_UnsolicitedLocationReport", typeof(Resources))]
		GPS_UnsolicitedLocationReport = 212,
		#region XRT
		/// <summary>
		/// The nested regions below only group the source and keep counting in the GPS band.
		/// GPS_XRT is 213, and the SWIFT V1, SWIFT V2 and COMGPS triples take 214 to 216, 217 to
		/// 219 and 220 to 222, each in Query, Trigger, Emergency order.
		/// </summary>
		[LocalizableDescription("NSC_GPS_XRT", typeof(Resources))]
		GPS_XRT = 213,
		#endregion
		#region SWIFT V1
		[LocalizableDescription("NSC_GPS_SwiftV1_Query", typeof(Resources))]
		GPS_SwiftV1_Query = 214,
		[LocalizableDescription("NSC_GPS_SwiftV1_Trigger", typeof(Resources))]
		GPS_SwiftV1_Trigger = 215,
		[LocalizableDescription("NSC_GPS_SwiftV1_Emergency", typeof(Resources))]
		GPS_SwiftV1_Emergency = 216,
		#endregion
		#region SWIFT V2
		[LocalizableDescription("NSC_GPS_SwiftV2_Query", typeof(Resources))]
		GPS_SwiftV2_Query = 217,
		[LocalizableDescription("NSC_GPS_SwiftV2_Trigger", typeof(Resources))]
		GPS_SwiftV2_Trigger = 218,
		[LocalizableDescription("NSC_GPS_SwiftV2_Emergency", typeof(Resources))]
		GPS_SwiftV2_Emergency = 219,
		#endregion
		#region COMGPS
		[LocalizableDescription("NSC_GPS_Query", typeof(Resources))]
		GPS_Query = 220,
		[LocalizableDescription("NSC_GPS_Trigger", typeof(Resources))]
		GPS_Trigger = 221,
		[LocalizableDescription("NSC_GPS_Emergency", typeof(Resources))]
		GPS_Emergency = 222,
		#endregion
		#endregion

		#region TMS
		/// <summary>
		/// The TMS band is 301 to 304. No band uses the 4xx range, so codes 305 to 500 all lack
		/// members.
		/// </summary>
		[LocalizableDescription("NSC_TMS_TextMessage", typeof(Resources))]
		TMS_TextMessage = 301,
		[LocalizableDescription("NSC_TMS_AcknowledgementSuccess", typeof(Resources))]
		TMS_AcknowledgementSuccess = 302,
		[LocalizableDescription("NSC_TMS_AcknowledgementFailure", typeof(Resources))]
		TMS_AcknowledgementFailure = 303,
		[LocalizableDescription("NSC_TMS_ServiceAvailability", typeof(Resources))]
		TMS_ServiceAvailability = 304,
		#endregion

		#region TLM
		/// <summary>
		/// TLM codes run 501 to 510 with no gap. Acknowledgement success and failure sit at the end
		/// as 509 and 510, unlike the system band, where answers follow each request.
		/// </summary>
		[LocalizableDescription("NSC_TLM_Set", typeof(Resources))]
		TLM_Set = 501,
		[LocalizableDescription("NSC_TLM_Clear", typeof(Resources))]
		TLM_Clear = 502,
		[LocalizableDescription("NSC_TLM_Toggle", typeof(Resources))]
		TLM_Toggle = 503,
		[LocalizableDescription("NSC_TLM_Pulse", typeof(Resources))]
		TLM_Pulse = 504,
		[LocalizableDescription("NSC_TLM_QueryStatus", typeof(Resources))]
		TLM_QueryStatus = 505,
		[LocalizableDescription("NSC_TLM_QueryStatusResponse", typeof(Resources))]
		TLM_QueryStatusResponse = 506,
		[LocalizableDescription("NSC_TLM_AnnounceStatus", typeof(Resources))]
		TLM_AnnounceStatus = 507,
		[LocalizableDescription("NSC_TLM_AnnounceStatusWithText", typeof(Resources))]
		TLM_AnnounceStatusWithText = 508,
		[LocalizableDescription("NSC_TLM_AcknowledgementSuccess", typeof(Resources))]
		TLM_AcknowledgementSuccess = 509,
		[LocalizableDescription("NSC_TLM_AcknowledgementFailure", typeof(Resources))]
		TLM_AcknowledgementFailure = 510,
		#endregion

		#region RCM
		/// <summary>
		/// RCM codes start at 601 and run to 624.
		/// </summary>
		[LocalizableDescription("NSC_RCM_AllChannelsBusy", typeof(Resources))]
		RCM_AllChannelsBusy = 601,
		[LocalizableDescription("NSC_RCM_CWIDInProgress", typeof(Resources))]
		RCM_CWIDInProgress = 602,
		[LocalizableDescription("NSC_RCM_DestinationSlotBusy", typeof(Resources))]
		RCM_DestinationSlotBusy = 603,
		[LocalizableDescription("NSC_RCM_HigherPriorityCallTakeover", typeof(Resources))]
		RCM_HigherPriorityCallTakeover = 604,
		[LocalizableDescription("NSC_RCM_OTARepeatDisabled", typeof(Resources))]
		RCM_OTARepeatDisabled = 605,
		[LocalizableDescription("NSC_RCM_OtherUnknownCallFailure", typeof(Resources))]
		RCM_OtherUnknownCallFailure = 606,
		[LocalizableDescription("NSC_RCM_ProhibitedCall", typeof(Resources))]
		RCM_ProhibitedCall = 607,
		[LocalizableDescription("NSC_RCM_RaceConditionFailure", typeof(Resources))]
		RCM_RaceConditionFailure = 608,
		[LocalizableDescription("NSC_RCM_SignalInterference", typeof(Resources))]
		RCM_SignalInterference = 609,
		/// <summary>
		/// The run skips 610: RCM_SignalInterference is 609 and the next member is 611, so a cast
		/// from 610 gives an unnamed value.
		/// </summary>
		[LocalizableDescription("NSC_RCM_TOTExpiryPrematureCallEnd", typeof(Resources))]
		RCM_TOTExpiryPrematureCallEnd = 611,
		[LocalizableDescription("NSC_RCM_TransmitInterruptedCallFailure", typeof(Resources))]
		RCM_TransmitInterruptedCallFailure = 612,
		[LocalizableDescription("NSC_RCM_StartOfSignalInterference", typeof(Resources))]
		RCM_StartOfSignalInterference = 613,
		[LocalizableDescription("NSC_RCM_EndOfSignalInterference", typeof(Resources))]
		RCM_EndOfSignalInterference = 614,
		[LocalizableDescription("NSC_RCM_DestinationGroupBusyFailure", typeof(Resources))]
		RCM_DestinationGroupBusyFailure = 615,
		[LocalizableDescription("NSC_RCM_DestinationSiteBusy", typeof(Resources))]
		RCM_DestinationSiteBusy = 616,
		[LocalizableDescription("NSC_RCM_CSBKArsDataCall", typeof(Resources))]
		RCM_CSBKArsDataCall = 617,
		[LocalizableDescription("NSC_RCM_CSBKLocationDataCall", typeof(Resources))]
		RCM_CSBKLocationDataCall = 618,
		[LocalizableDescription("NSC_RCM_CSBKRawDataCall", typeof(Resources))]
		RCM_CSBKRawDataCall = 619,
		[LocalizableDescription("NSC_RCM_LocalGroupCallNotAllowed", typeof(Resources))]
		RCM_LocalGroupCallNotAllowed = 620,
		[LocalizableDescription("NSC_RCM_NonRestChannelRepeater", typeof(Resources))]
		RCM_NonRestChannelRepeater = 621,
		[LocalizableDescription("NSC_RCM_LongUnderRunCondition", typeof(Resources))]
		RCM_LongUnderRunCondition = 622,
		[LocalizableDescription("NSC_RCM_UndefinedCallFailure", typeof(Resources))]
		RCM_UndefinedCallFailure = 623,
		[LocalizableDescription("NSC_RCM_AllCallOnGoing", typeof(Resources))]
		RCM_AllCallOnGoing = 624,
		#endregion

		#region Voice Call Type Info
		/// <summary>
		/// Keys in this region don't follow the NSC_ plus member name pattern that most members use
		/// (Voice_Broadcast pairs with NSC_broadcastCall). A key therefore can't be built from a
		/// member name and has to be read from the attribute.
		/// </summary>
		[LocalizableDescription("NSC_broadcastCall", typeof(Resources))]
		Voice_Broadcast = 701,
		[LocalizableDescription("NSC_groupCall", typeof(Resources))]
		Voice_Group = 702,
		[LocalizableDescription("NSC_privateCall", typeof(Resources))]
		Voice_Private = 703,
		[LocalizableDescription("NSC_Voice_Alarm", typeof(Resources))]
		Voice_Alarm = 704,
		[LocalizableDescription("NSC_Voice_Secure", typeof(Resources))]
		Voice_Secure = 705,
		[LocalizableDescription("NSC_Voice_XRT_EmergencyCall", typeof(Resources))]
		Voice_XRT_EmergencyCall = 706,
		#endregion

		#region XRC
		/// <summary>
		/// XRC holds a single code, 801, in a band of its own.
		/// </summary>
		[LocalizableDescription("NSC_XRC_Command", typeof(Resources))]
		XRC_Command = 801,
		#endregion

		#region OtherBrand
		#region OB_SPRITE
		/// <summary>
		/// Each nested region under OtherBrand holds one code, 901 to 905 in order. Region names
		/// and member names differ in places (SWIFT_DARS holds OB_SWIFT), and only member names and
		/// values exist at run time, since regions don't.
		/// </summary>
		[LocalizableDescription("NSC_OB_SPRITE", typeof(Resources))]
		OB_SPRITE = 901,
		#endregion
		#region OB_FS5000
		[LocalizableDescription("NSC_OB_FS5000", typeof(Resources))]
		OB_FS5000 = 902,
		#endregion
		#region SWIFT_DARS
		[LocalizableDescription("NSC_OB_SWIFT", typeof(Resources))]
		OB_SWIFT = 903,
		#endregion
		#region LANRINIX_VH
		[LocalizableDescription("NSC_OB_LANRINIX", typeof(Resources))]
		OB_LANRINIX = 904,
		#endregion
		#region KTerm_VH
		[LocalizableDescription("NSC_OB_KTERM", typeof(Resources))]
		OB_KTERM = 905,
		#endregion
		#endregion

		#region XRT Direct
		#region LLRP
		/// <summary>
		/// The XRT Direct region spans four thousand-range bands: 1001 to 1011 here, then 1101 to
		/// 1103, 1201 to 1202 and 1401 to 1408, with nothing from 1300 to 1399.
		/// </summary>
		[LocalizableDescription("NSC_XRT_LLRP_StoreReq", typeof(Resources))]
		XRT_LLRP_StoreReq = 1001,
		[LocalizableDescription("NSC_XRT_LLRP_OneTimeReq", typeof(Resources))]
		XRT_LLRP_OneTimeReq = 1002,
		[LocalizableDescription("NSC_XRT_LLRP_UseStoredReq", typeof(Resources))]
		XRT_LLRP_UseStoredReq = 1003,
		[LocalizableDescription("NSC_XRT_LLRP_ProtoVerReq", typeof(Resources))]
		XRT_LLRP_ProtoVerReq = 1004,
		[LocalizableDescription("NSC_XRT_LLRP_EmerUpdate", typeof(Resources))]
		XRT_LLRP_EmerUpdate = 1005,
		[LocalizableDescription("NSC_XRT_LLRP_StoreReq_unconfirmed", typeof(Resources))]
		XRT_LLRP_StoreReq_unconfirmed = 1006,
		/// <summary>
		/// From 1007 on, the members use the XRT_LRRP_ prefix in place of XRT_LLRP_, and their keys
		/// do the same. A search by prefix must cover both spellings to find the whole 1001 to 1011
		/// run.
		/// </summary>
		[LocalizableDescription("NSC_XRT_LRRP_OneTimeReq_unconfirmed", typeof(Resources))]
		XRT_LRRP_OneTimeReq_unconfirmed = 1007,
		[LocalizableDescription("NSC_XRT_LRRP_UseStoredReq_unconfirmed", typeof(Resources))]
		XRT_LRRP_UseStoredReq_unconfirmed = 1008,
		[LocalizableDescription("NSC_XRT_LRRP_ProtoVer_unconfirmed", typeof(Resources))]
		XRT_LRRP_ProtoVer_unconfirmed = 1009,
		[LocalizableDescription("NSC_XRT_LRRP_EmerUpdate_unconfirmed", typeof(Resources))]
		XRT_LRRP_EmerUpdate_unconfirmed = 1010,
		[LocalizableDescription("NSC_XRT_LRRP_FGPSReportCh_unconfirmed", typeof(Resources))]
		XRT_LRRP_FGPSReportCh_unconfirmed = 1011,
		#endregion

		#region FT
		[LocalizableDescription("NSC_XRT_FT_DeliveryUID", typeof(Resources))]
		XRT_FT_DeliveryUID = 1101,
		[LocalizableDescription("NSC_XRT_FT_DeliveryGID", typeof(Resources))]
		XRT_FT_DeliveryGID = 1102,
		[LocalizableDescription("NSC_XRT_FT_OBCdplg", typeof(Resources))]
		XRT_FT_OBCdplg = 1103,
		#endregion

		#region Data
		/// <summary>
		/// Data holds 1201 and 1202. The digits at the end of each name don't track the value, so
		/// PacketData10 is 1202, not 1210.
		/// </summary>
		[LocalizableDescription("NSC_XRT_Data_PacketData1", typeof(Resources))]
		XRT_Data_PacketData1 = 1201,
		[LocalizableDescription("NSC_XRT_Data_PacketData10", typeof(Resources))]
		XRT_Data_PacketData10 = 1202,
		#endregion

		#region MAX_XRC_SYS
		/// <summary>
		/// These XRT_SYS_ codes sit inside XRT Direct under a region named MAX_XRC_SYS. They take
		/// 1401 to 1404 and then 1408, so 1405 to 1407 have no member.
		/// </summary>
		[LocalizableDescription("NSC_XRT_SYS_RadioEnable", typeof(Resources))]
		XRT_SYS_RadioEnable = 1401,
		[LocalizableDescription("NSC_XRT_SYS_RadioDisable", typeof(Resources))]
		XRT_SYS_RadioDisable = 1402,
		[LocalizableDescription("NSC_XRT_SYS_CallAllert", typeof(Resources))]
		XRT_SYS_CallAllert = 1403,
		[LocalizableDescription("NSC_XRT_SYS_RadioCheck", typeof(Resources))]
		XRT_SYS_RadioCheck = 1404,
		[LocalizableDescription("NSC_XRT_SYS_RemoteMonitor", typeof(Resources))]
		XRT_SYS_RemoteMonitor = 1408,
		#endregion
		#endregion

		#region MAX
		/// <summary>
		/// The MAX region closes the enum and runs from 1500 to 1804. Plain comments, not regions,
		/// mark its sub-bands: system codes from 1500 to 1514, data and status from 1600 to 1608,
		/// voice at 1700 to 1701 and phone from 1800 to 1804.
		/// </summary>
		[LocalizableDescription("NSC_MAX_SYS_Registration", typeof(Resources))]
		MAX_SYS_Registration = 1500,
		[LocalizableDescription("NSC_MAX_SYS_DeRegistration", typeof(Resources))]
		MAX_SYS_DeRegistration = 1501,
		/// <summary>
		/// 1502 is skipped: MAX_SYS_DeRegistration is 1501 and MAX_SYS_RadioCheck is 1503.
		/// </summary>
		[LocalizableDescription("NSC_MAX_SYS_RadioCheck", typeof(Resources))]
		MAX_SYS_RadioCheck = 1503,
		[LocalizableDescription("NSC_MAX_SYS_CallAlert", typeof(Resources))]
		MAX_SYS_CallAlert = 1504,
		[LocalizableDescription("NSC_MAX_SYS_Stun", typeof(Resources))]
		MAX_SYS_Stun = 1505,
		[LocalizableDescription("NSC_MAX_SYS_Revive", typeof(Resources))]
		MAX_SYS_Revive = 1506,
		[LocalizableDescription("NSC_MAX_SYS_Kill", typeof(Resources))]
		MAX_SYS_Kill = 1507,
		[LocalizableDescription("NSC_MAX_SYS_IndividualVoiceInterrupt", typeof(Resources))]
		MAX_SYS_IndividualVoiceInterrupt = 1508,
		[LocalizableDescription("NSC_MAX_SYS_GroupVoiceInterrupt", typeof(Resources))]
		MAX_SYS_GroupVoiceInterrupt = 1509,
		[LocalizableDescription("NSC_MAX_SYS_CWIDend", typeof(Resources))]
		MAX_SYS_CWIDend = 1510,
		[LocalizableDescription("NSC_MAX_SYS_FCCcleared", typeof(Resources))]
		MAX_SYS_FCCcleared = 1511,
		[LocalizableDescription("NSC_MAX_SYS_CWIDstart", typeof(Resources))]
		MAX_SYS_CWIDstart = 1512,
		[LocalizableDescription("NSC_MAX_SYS_FCC1start", typeof(Resources))]
		MAX_SYS_FCC1start = 1513,
		[LocalizableDescription("NSC_MAX_SYS_FCC2start", typeof(Resources))]
		MAX_SYS_FCC2start = 1514,
		// MAX Data
		[LocalizableDescription("NSC_MAX_Data_GroupDataCall", typeof(Resources))]
		MAX_Data_GroupDataCall = 1600,
		[LocalizableDescription("NSC_MAX_Data_IndividualDataCall", typeof(Resources))]
		MAX_Data_IndividualDataCall = 1601,
		[LocalizableDescription("NSC_MAX_Data_IndividualShortData", typeof(Resources))]
		MAX_Data_IndividualShortData = 1602,
		[LocalizableDescription("NSC_MAX_Data_GroupShortData", typeof(Resources))]
		MAX_Data_GroupShortData = 1603,
		/// <summary>
		/// These MAX_SYS_ members fall in the 1600 band under the data comment, so the name prefix
		/// and the hundreds digit don't always name the same group. A range check over 1600 to 1699
		/// would count them with the data codes.
		/// </summary>
		[LocalizableDescription("NSC_MAX_SYS_IndividualStatus", typeof(Resources))]
		MAX_SYS_IndividualStatus = 1604,
		[LocalizableDescription("NSC_MAX_SYS_GroupStatus", typeof(Resources))]
		MAX_SYS_GroupStatus = 1605,
		[LocalizableDescription("NSC_MAX_SYS_ConfirmedGroupStatus", typeof(Resources))]
		MAX_SYS_ConfirmedGroupStatus = 1606,
		[LocalizableDescription("NSC_MAX_SYS_UserLogInSignIn", typeof(Resources))]
		MAX_SYS_UserLogInSignIn = 1607,
		[LocalizableDescription("NSC_MAX_SYS_UserLogInSignOut", typeof(Resources))]
		MAX_SYS_UserLogInSignOut = 1608,
		// MAX Voice
		[LocalizableDescription("NSC_MAX_Voice_EmergencyCall", typeof(Resources))]
		MAX_Voice_EmergencyCall = 1700,
		/// <summary>
		/// 1701 is the top voice code, and 1702 to 1799 have no member.
		/// </summary>
		[LocalizableDescription("NSC_MAX_Voice_AmbientListeningCall", typeof(Resources))]
		MAX_Voice_AmbientListeningCall = 1701,
		// MAX Phone
		[LocalizableDescription("NSC_MAX_Phone_IndividualCall", typeof(Resources))]
		MAX_Phone_IndividualCall = 1800,
		[LocalizableDescription("NSC_MAX_Phone_GroupCall", typeof(Resources))]
		MAX_Phone_GroupCall = 1801,
		[LocalizableDescription("NSC_MAX_Phone_SiteAllCall", typeof(Resources))]
		MAX_Phone_SiteAllCall = 1802,
		[LocalizableDescription("NSC_MAX_Phone_MultiSiteAllCall", typeof(Resources))]
		MAX_Phone_MultiSiteAllCall = 1803,
		/// <summary>
		/// 1804 is the largest value in the enum, and because values ascend through the
		/// declaration, it is also the last element Enum.GetValues returns.
		/// </summary>
		[LocalizableDescription("NSC_MAX_Phone_SystemAllCall", typeof(Resources))]
		MAX_Phone_SystemAllCall = 1804,
		#endregion
	}
}
