/*
 * Defines one int-backed enumeration of message codes, grouped by the protocol family each code
 * belongs to. Most codes outside the low range are sums of three parts: a family base in bits 24
 * to 27 (masked by ProtocolFlag), one queue-class bit Fast, Slow or Voice (masked by QueueFlag),
 * and a small offset. Several families also split into request, reply and event bases at +0x100,
 * +0x200 and +0x400. Codes below 0x10000 carry no family bits at all. Many initializers refer to
 * members declared further down, such as Fast, Slow, MonitoringServer and MsAuthServer, which C#
 * allows for enum constants as long as no cycle forms.
 */
using System;

namespace GALVETIX.Network
{
	/// <summary>
	/// With FlagsAttribute, Enum.ToString on a value that matches no single member tries to print
	/// it as a comma-separated set of named members whose bits combine to it. Enum.HasFlag tests
	/// raw bits. Since most members here are sums rather than single bits, bitwise tests against
	/// them need care; the mask members near the end are the ones built for AND operations.
	/// </summary>
	[Flags()]
	public enum CommandEnum
	{
		// Command.
		SyncRequest = 0x1001,
		/// <summary>
		/// The four synchronous codes run from 0x1001 to 0x1004. ANDed with QueueFlag (0xF000),
		/// each gives 0x1000, the same bits as Fast, and ANDed with ProtocolFlag each gives 0, the
		/// same as RadioServer.
		/// </summary>
		SyncResponse = 0x1002,
		ServerError = 0x1003,
		CancelTask = 0x1004,

		// Events.
		Event_NotifyChangeStatus = 0x2000 + 5,
		/// <summary>
		/// Event codes are written as 0x2000 plus an offset in hex, so Event_DeviceLocationChanged
		/// is 0x2000 + 0xA = 0x200A. The event block spans 0x2005 to 0x201F. Each value ANDed with
		/// QueueFlag yields 0x2000, the same bit as Slow, because the 0x2000 base is that bit.
		/// </summary>
		Event_NotifyMessage = 0x2000 + 6,
		Event_DeviceGroupsChanged = 0x2000 + 7,
		Event_DevicesChanged = 0x2000 + 8,
		Event_DeviceStateChanged = 0x2000 + 9,
		Event_DeviceLocationChanged = 0x2000 + 0xA,
		Event_AdminUsersChanged = 0x2000 + 0xB,
		Event_DeviceTelemetryChanged = 0x2000 + 0xC,
		Event_MapObjectsChanged = 0x2000 + 0xD,
		Event_ServerStatusChanged = 0x2000 + 0xE,
		Event_ClientsChanged = 0x2000 + 0xF,
		Event_WorkflowChanged = 0x2000 + 0x10, //NS_CONNECT_3
		Event_PoliciesChanged = 0x2000 + 0x11, //NS_CONNECT_3
		Event_ActivePoliciesChanged = 0x2000 + 0x12, //NS_CONNECT_3
		Event_ScheduledTasksChanged = 0x2000 + 0x13, //NS_CONNECT_3
		Event_RequestToTalk = 0x2000 + 0x14, //NS_CONNECT_3
		Event_RequestToTalkProcessed = 0x2000 + 0x15, //NS_CONNECT_3
		Event_CrossPatchDescriptorChanged = 0x2000 + 0x16, //NS_CONNECT_3
		Event_CrossPatchSessionChanged = 0x2000 + 0x17, //NS_CONNECT_4
		Event_AdminRadioUsersChanged = 0x2000 + 0x18,
		Event_LogicGroupsChanged = 0x2000 + 0x19,
		Event_UnregisteredDevicesChanged = 0x2000 + 0x1A,
		Event_BinaryPatchModeChanged = 0x2000 + 0x1B, //NS_CONNECT_4
		Event_BinaryPatchActiveModeChanged = 0x2000 + 0x1C, //NS_CONNECT_4
		Event_JobTicketChanged = 0x2000 + 0x1d, //NS_CONNECT_4
		Event_JobStatusDescriptorChanged = 0x2000 + 0x1e, //NS_CONNECT_4
		Event_SwiftConfigurationChanged = 0x2000 + 0x1f, //NS_CONNECT_4

		//
		// Server commands.
		//
		Get_Devices = 0x2000 + 0x20,
		/// <summary>
		/// Device commands continue the same 0x2000 base from offset 0x20, so Get_Devices is 0x2020
		/// and AddOrUpdate_Device is 0x2021. The device block ends at KillDevice, 0x2031.
		/// </summary>
		AddOrUpdate_Device = 0x2000 + 0x21,
		Delete_Device = 0x2000 + 0x22,
		Download_DeviceImage = 0x2000 + 0x23,
		Upload_DeviceImage = 0x2000 + 0x24,
		GetDevicePath = 0x2000 + 0x25,
		ResetGpsTrigger = 0x2000 + 0x26,
		LockDevice = 0x2000 + 0x27,
		UnlockDevice = 0x2000 + 0x28,
		Get_LockedDevices = 0x2000 + 0x29,
		Set_DeviceLocation = 0x2000 + 0x2A,
		Set_GpsEnabled = 0x2000 + 0x2B,
		GetDeviceMasterRadioID = 0x2000 + 0x2C,
		SetDeviceMasterRadioID = 0x2000 + 0x2D,
		QueryActivity = 0x2000 + 0x2E,
		QueryLocation = 0x2000 + 0x2F,
        SetDeviceActive = 0x2000 + 0x30, //NS_CONNECT_4
        /// <summary>
        /// KillDevice is 0x2000 + 0x31 = 0x2031. The next group starts at offset 0x38, leaving
        /// 0x2032 to 0x2037 between the two blocks.
        /// </summary>
        KillDevice = 0x2000 + 0x31, //NS_CONNECT_51

        /// <summary>
        /// Device-group codes are 0x2038, 0x2039 and 0x203A. Logic-group codes follow from 0x203C,
        /// so 0x203B lies between the two groups.
        /// </summary>
        Get_AllDeviceGroups = 0x2000 + 0x38,
		AddOrUpdate_DeviceGroup = 0x2000 + 0x39,
		Delete_DeviceGroup = 0x2000 + 0x3A,

		/// <summary>
		/// Logic-group codes run from 0x203C to 0x203F. AddUpdateObjectsInLogicalGroups takes the
		/// last slot, 0x203F, just before the message codes begin at 0x2040.
		/// </summary>
		Get_AllLogicGroups = 0x2000 + 0x3C, //NS_CONNECT_3
		AddOrUpdate_LogicGroups = 0x2000 + 0x3D, //NS_CONNECT_3
		Delete_LogicGroup = 0x2000 + 0x3E, //NS_CONNECT_3
		AddUpdateObjectsInLogicalGroups = 0x2000 + 0x3F, //NS_CONNECT_3

		/// <summary>
		/// Message, audio and telemetry-command codes fill 0x2040 to 0x2049. For example,
		/// PostTmsMessage is 0x2040, Download_AudioFile is 0x2042 and SendUartTlmCommand is 0x2049.
		/// </summary>
		PostTmsMessage = 0x2000 + 0x40,
		Get_AllNotifyMessages = 0x2000 + 0x41,

		Download_AudioFile = 0x2000 + 0x42,

		PostClientMessage = 0x2000 + 0x43,

		SetNotifyComment = 0x2000 + 0x44,
		AddNotifyMessage = 0x2000 + 0x45, //NS_CONNECT_4

		PostUserDataMessage = 0x2000 + 0x46,
		PostTlmCommand = 0x2000 + 0x47, 
		RefreshTlmCommand = 0x2000 + 0x48,

		SendUartTlmCommand = 0x2000 + 0x49,

		/// <summary>
		/// Status-message codes begin at 0x2050. AddNotifyChangeStatusMessage is 0x2052, and the
		/// custom-comment codes that follow start at 0x2054.
		/// </summary>
		Get_AllNotifyChangeStatusMessages = 0x2000 + 0x50,
		SetNotifyChangeStatusComment = 0x2000 + 0x51,

		AddNotifyChangeStatusMessage = 0x2000 + 0x52, //NS_CONNECT_4


		// Custom comment in sms, email tts messages.
		AddUpdateCustomCommentControls = 0x2000 + 0x54,
		/// <summary>
		/// The custom-comment group holds four codes, 0x2054 to 0x2057. GetCustomCommentControls,
		/// at 0x2000 + 0x55, is 0x2055.
		/// </summary>
		GetCustomCommentControls = 0x2000 + 0x55,
		AddExtendedNoteToMessage = 0x2000 + 0x56,
		AddExtendedNoteToStatusMessage = 0x2000 + 0x57,

		/// <summary>
		/// Workflow codes run from 0x2060 to 0x2068. Requests and their replies sit next to each
		/// other: WorkflowCommand is 0x2063 and WorkflowCommandReply is 0x2064, while
		/// ExecuteCommand is 0x2067 and ExecuteCommandReply is 0x2068.
		/// </summary>
		Get_AllWorkflowCommands = 0x2000 + 0x60, //NS_CONNECT_3
		Get_AllWorkflowStatuses = 0x2000 + 0x61, //NS_CONNECT_3
		Get_DeviceCommands = 0x2000 + 0x62, //NS_CONNECT_3
		WorkflowCommand = 0x2000 + 0x63, //NS_CONNECT_3
		WorkflowCommandReply = 0x2000 + 0x64, //NS_CONNECT_3
		Workflow_AddOrUpdateStatus = 0x2000 + 0x65, //NS_CONNECT_3
		Workflow_DeleteStatus = 0x2000 + 0x66, //NS_CONNECT_3
		ExecuteCommand = 0x2000 + 0x67, //NS_CONNECT_3
		ExecuteCommandReply = 0x2000 + 0x68, //NS_CONNECT_3

		/// <summary>
		/// Admin codes use a base of 0x2080 with decimal offsets, unlike the hex offsets above.
		/// Admin_Login is 0x2080 itself, with offset 0, and Admin_LoginEnd is 0x2080 + 6 = 0x2086.
		/// Admin_ChangePassword, at + 10, is 0x208A.
		/// </summary>
		Admin_Login = 0x2080 + 0,
		Admin_GetUsers = 0x2080 + 1,
		Admin_AddOrUpdateUser = 0x2080 + 2,
		Admin_DeleteUser = 0x2080 + 3,
		Admin_SetChannelZone = 0x2080 + 4,
		Admin_QueryChannelZone = 0x2080 + 5,
		Admin_LoginEnd = 0x2080 + 6,

        /// <summary>
        /// Admin_TestAdminAccess is 0x2080 + 7 = 0x2087. Admin_QueryTableInfo, further down at +
        /// 16, becomes 0x2090 because the offset is decimal.
        /// </summary>
        Admin_TestAdminAccess = 0x2080 + 7,
		Admin_QueryServerStatus = 0x2080 + 8,
		Admin_QueryServerConfig = 0x2080 + 9,
		Admin_ChangePassword = 0x2080 + 10,

        Admin_QueryDatabaseInfo = 0x2080 + 11,
        Admin_UpdateDatabaseInfo = 0x2080 + 12,

        Admin_BackupDatabase = 0x2080 + 13,

        Admin_QueryTelemetryConfig = 0x2080 + 14,
        Admin_UpdateTelemetryProfile = 0x2080 + 15,

		Admin_QueryTableInfo = 0x2080 + 16,
		Admin_UpdateStationInfo = 0x2080 + 17,
		Admin_ResetMasterStation = 0x2080 + 18,
		Admin_CreateTable = 0x2080 + 19,
		Admin_GetRadioUsers = 0x2080 + 20,
		Admin_AddOrUpdateRadioUser = 0x2080 + 21,
		Admin_DeleteRadioUser = 0x2080 + 22,
		Admin_AssignRadioUserToDevice = 0x2080 + 23,
        Admin_QueryDisconnectUser = 0x2080 + 24,
		Admin_DisconnectUser = 0x2080 + 25,
		Admin_QueryDatabasesList = 0x2080 + 26,
		Admin_CreateTelemetryProfile = 0x2080 + 27,
		Admin_DeleteTelemetryProfile = 0x2080 + 28,
		Admin_AddMissedAllocationData = 0x2080 + 29,
		Admin_QueryServerLicense = 0x2080 + 30,
		Admin_QueryChannelZoneList = 0x2080 + 31,
		Admin_QueryBackupPath = 0x2080 + 32,

		/// <summary>
		/// The offsets here are still decimal: Admin_GetScanConfig is 0x2080 + 34 = 0x20A2, and
		/// Admin_QueryBackupPath just above is 0x2080 + 32 = 0x20A0.
		/// </summary>
		Admin_GetScanConfig = 0x2080 + 34,
		Admin_SetScanConfig = 0x2080 + 35,
		Admin_SendMasterIOCommand = 0x2080 + 36,
        Admin_RefreshMasterIOState = 0x2080 + 37,
		Admin_ServerConfig = 0x2080 + 38,
		Admin_GetConfigFile = 0x2080 + 39,
		/// <summary>
		/// The request-to-talk configuration pair is 0x2080 + 40 = 0x20A8 and 0x2080 + 41 = 0x20A9.
		/// </summary>
		Admin_GetRequestToTalkConfig= 0x2080 + 40,// NS_CONNECT_7
		Admin_SetRequestToTalkConfig= 0x2080 + 41,// NS_CONNECT_7
		/// <summary>
		/// Admin_LogonTest is 0x2080 + 47 = 0x20AF. The configuration codes after it count up from
		/// 0x20B0, which is Admin_GetSipConfig at + 48, to 0x20BB, which is
		/// Admin_ModifySipPhoneRedirect at + 59.
		/// </summary>
		Admin_LogonTest = 0x2080 + 47,
		Admin_GetSipConfig = 0x2080 + 48,// NS_CONNECT_7
		Admin_SetSipConfig = 0x2080 + 49,// NS_CONNECT_7
		Admin_UpdateSystemInfo = 0x2080 + 50,
		Admin_GetSipPhoneUsers = 0x2080 + 51,// NS_CONNECT_7
		Admin_ModifySipPhoneUser = 0x2080 + 52,// NS_CONNECT_7
		Admin_GetSipRegistration = 0x2080 + 53,// NS_CONNECT_7
		Admin_GetSipPhoneAliases = 0x2080 + 54,// NS_CONNECT_7
		Admin_ModifySipPhoneAlias = 0x2080 + 55,// NS_CONNECT_7
		Admin_GetSipProfiles = 0x2080 + 56,// NS_CONNECT_7
		Admin_ModifySipProfile = 0x2080 + 57,// NS_CONNECT_7
		Admin_GetSipPhoneRedirects = 0x2080 + 58,// NS_CONNECT_7
		Admin_ModifySipPhoneRedirect = 0x2080 + 59,// NS_CONNECT_7
		/// <summary>
		/// Admin_InstallerRequest is 0x2080 + 64 = 0x20C0. The user-group codes that follow take
		/// 0x20C1 to 0x20C3.
		/// </summary>
		Admin_InstallerRequest = 0x2080 + 64,

		Admin_GetUserGroups = 0x2080 + 65, //NS_CONNECT_4
		Admin_AddOrUpdateUserGroup = 0x2080 + 66, //NS_CONNECT_4
		Admin_DeleteUserGroup = 0x2080 + 67, //NS_CONNECT_4

        /// <summary>
        /// Admin_SetDispatcherState is 0x2080 + 68 = 0x20C4, the highest code in the Admin block
        /// built on 0x2080.
        /// </summary>
        Admin_SetDispatcherState = 0x2080 + 68, //NS_CONNECT_51


        //
        // Voice.
		Event_VoiceStatus = 0x4120 + 0,
		/// <summary>
		/// The voice codes based on 0x4120 carry the Voice bit: Event_VoiceStatus is 0x4120, and
		/// 0x4120 ANDed with QueueFlag gives 0x4000, the same as Voice. Voice_BeginTransmit is
		/// 0x4121 and Voice_EndTransmit is 0x4122.
		/// </summary>
		Voice_BeginTransmit = 0x4120 + 1,
		Voice_EndTransmit = 0x4120 + 2,

		/// <summary>
		/// Not all voice-named codes share the 0x4120 base. Voice_CallDevice is 0x2100 + 0x23 =
		/// 0x2123, and ANDed with QueueFlag it gives 0x2000, the Slow bit rather than Voice.
		/// </summary>
		Voice_CallDevice = 0x2100 + 0x23,
		Voice_CallDeviceRemoteControl = 0x2100 + 0x24,
		/// <summary>
		/// This code uses a base of 0x1100, so its value is 0x1125. ANDed with QueueFlag it gives
		/// 0x1000, the Fast bit, which sets it apart from its neighbours on 0x2100.
		/// </summary>
		Voice_QueryActualTransmitInfo = 0x1100 + 0x25,

		/// <summary>
		/// The mute codes sit on the 0x2100 base at 0x2128 and 0x2129. The two codes after them go
		/// back to the 0x4120 base.
		/// </summary>
		Voice_MuteVoice = 0x2100 + 0x28,
		Voice_MuteDispatchers = 0x2100 + 0x29,
		/// <summary>
		/// Voice_TerminateTransmit is 0x4120 + 0xA = 0x412A. The 0x4120 series continues to
		/// Voice_ScanChannels at 0x412F, and every code in that range keeps the Voice bit.
		/// </summary>
		Voice_TerminateTransmit = 0x4120 + 0xA,
		Voice_TransmitSendSignal = 0x4120 + 0xB,

		Voice_GetVolume = 0x4120 + 0xC,
        Voice_SetVolume = 0x4120 + 0xD,

        Voice_MonitorChannel = 0x4120 + 0xE,
        Voice_ScanChannels = 0x4120 + 0xF,


        /// <summary>
        /// Voice registration codes sit on the 0x2100 base: Admin_RegisterVoice is 0x2130,
        /// Admin_UnregisterVoice is 0x2131 and Voice_SendAudio is 0x2132.
        /// </summary>
        Admin_RegisterVoice = 0x2100 + 0x30,
		Admin_UnregisterVoice = 0x2100 + 0x31,
		Voice_SendAudio = 0x2100 + 0x32,

		Voice_SetCallTone = 0x2100 + 0x34,
        /// <summary>
        /// The call codes continue on 0x2100, from Voice_SetCallTone at 0x2134 to
        /// Voice_CallDispatcherGroup at 0x2137.
        /// </summary>
        Voice_CallAlertResponse = 0x2100 + 0x35, //NS_CONNECT_51
        Voice_CallDispatcher = 0x2100 + 0x36, //NS_CONNECT_51
        Voice_CallDispatcherGroup = 0x2100 + 0x37, //NS_CONNECT_51


        //
        // Sip/TLMTel.
        Sip_Invite = 0x2100 + 0x3A,
		/// <summary>
		/// Session-signalling codes fill 0x213A to 0x213F. Sip_Invite is 0x213A, Sip_Bye is 0x213B
		/// and Sip_Hold is 0x213F.
		/// </summary>
		Sip_Bye = 0x2100 + 0x3B,
		Sip_Accept = 0x2100 + 0x3C,
		Sip_Decline = 0x2100 + 0x3D,
		Sip_Redirect = 0x2100 + 0x3E,
		Sip_Hold = 0x2100 + 0x3F,


        /// <summary>
        /// Map-object codes are 0x2140, 0x2141 and 0x2142, on the same 0x2100 base as the voice and
        /// session codes above.
        /// </summary>
        Get_AllMapObjects = 0x2100 + 0x40,
		AddOrUpdate_MapObject = 0x2100 + 0x41,
		Delete_MapObject = 0x2100 + 0x42,

		/// <summary>
		/// The backup-setting and GPS-history codes run from 0x2153 to 0x2156.
		/// </summary>
		QueryBackupSetting = 0x2100 + 0x53, //NS_CONNECT_4
		UpdateBackupSetting = 0x2100 + 0x54, //NS_CONNECT_4
		SaveBackupSetting = 0x2100 + 0x55, //NS_CONNECT_4
		SaveGpsHistory = 0x2100 + 0x56, //NS_CONNECT_4

		//
		// History Server.
		Report_Execute = 0x2100 + 0x60,
		/// <summary>
		/// Report codes form a sequence that starts with Report_Execute at 0x2160. The results then
		/// come as Report_ResultRecordset at 0x2162, Report_ResultRecord at 0x2163 and
		/// Report_ResultEnd at 0x2164, with 0x2161 left between the request and the first result
		/// code.
		/// </summary>
		Report_ResultRecordset = 0x2100 + 0x62,
		Report_ResultRecord = 0x2100 + 0x63,
		Report_ResultEnd = 0x2100 + 0x64,

		/// <summary>
		/// Get_AllClients is 0x2100 + 0x70 = 0x2170.
		/// </summary>
		Get_AllClients = 0x2100 + 0x70,

		/// <summary>
		/// The download transfer uses four consecutive codes, 0x2180 to 0x2183: request, start,
		/// data, finish. GetServerAudio takes the next slot, 0x2184.
		/// </summary>
		Download_Request = 0x2100 + 0x80,
		Download_Start = 0x2100 + 0x81,
		Download_Data = 0x2100 + 0x82,
		Download_Finish = 0x2100 + 0x83,

		GetServerAudio = 0x2100 + 0x84,

		/// <summary>
		/// DataSessionRequest is 0x2185 and DataSessionResponse is 0x2186. The monitoring family
		/// has its own data-session pair, MsDataSessionRequest and MsDataSessionResponse, at
		/// separate values.
		/// </summary>
		DataSessionRequest = 0x2100 + 0x85, // NS_CONNECT_2
		DataSessionResponse = 0x2100 + 0x86, // NS_CONNECT_2

		/// <summary>
		/// Policy codes move to a base of 0x2200 and run from 0x2200 to 0x2207. The 0x2200 base
		/// still includes the Slow bit, since 0x2200 ANDed with QueueFlag is 0x2000.
		/// </summary>
		Get_AllPolicies = 0x2200 + 0 , //NS_CONNECT_3
		Admin_AddPolicy = 0x2200 + 1, //NS_CONNECT_3
		Admin_UpdatePolicy = 0x2200 + 2, //NS_CONNECT_3
		Admin_DeletePolicy = 0x2200 + 3, //NS_CONNECT_3
		Admin_ActivatePolicy = 0x2200 + 4, //NS_CONNECT_3
		Get_ActivePolicies = 0x2200 + 5, //NS_CONNECT_3
		TestPolicyParams = 0x2200 + 6, //NS_CONNECT_3
		StartStopPolicy = 0x2200 + 7, //NS_CONNECT_3

		/// <summary>
		/// Scheduled-task codes are 0x2240 to 0x2243.
		/// </summary>
		Get_AllScheduledTasks = 0x2200 + 0x40,  //NS_CONNECT_3
		Admin_AddScheduledTask = 0x2200 + 0x41, //NS_CONNECT_3
		Admin_UpdateScheduledTask = 0x2200 + 0x42, //NS_CONNECT_3
		Admin_DeleteScheduledTask = 0x2200 + 0x43, //NS_CONNECT_3

		/// <summary>
		/// Cross-patch codes run from 0x2250 to 0x2255. The binary-patch codes continue straight on
		/// from 0x2256 without a gap.
		/// </summary>
		Get_AllCrossPatchDescriptors = 0x2200 + 0x50,  //NS_CONNECT_3
		Admin_AddCrossPatchDescriptor = 0x2200 + 0x51, //NS_CONNECT_3
		Admin_UpdateCrossPatchDescriptor = 0x2200 + 0x52, //NS_CONNECT_3
		Admin_DeleteCrossPatchDescriptor = 0x2200 + 0x53, //NS_CONNECT_3
		Get_AllCrossPatchSessions = 0x2200 + 0x54,  //NS_CONNECT_4
		Admin_ActivateCrossPatchDescriptor = 0x2200 + 0x55, //NS_CONNECT_4

		/// <summary>
		/// Binary-patch codes take 0x2256 to 0x225A, directly after
		/// Admin_ActivateCrossPatchDescriptor at 0x2255.
		/// </summary>
		Get_AllBinaryPatchModes = 0x2200 + 0x56,  //NS_CONNECT_4
		Admin_AddBinaryPatchMode = 0x2200 + 0x57, //NS_CONNECT_4
		Admin_UpdateBinaryPatchMode = 0x2200 + 0x58, //NS_CONNECT_4
		Admin_DeleteBinaryPatchMode = 0x2200 + 0x59, //NS_CONNECT_4
		Admin_ActivateBinaryPatchMode = 0x2200 + 0x5A, //NS_CONNECT_4

		QueryOptionboardEquipped = 0x2200 + 0x60,

		/// <summary>
		/// History_Execute is 0x2261 and HistoryAtMoment is 0x2262. QueryOptionboardEquipped, just
		/// above, is 0x2260.
		/// </summary>
		History_Execute = 0x2200 + 0x61, //NS_CONNECT_5
		HistoryAtMoment = 0x2200 + 0x62,

		/// <summary>
		/// The first beacon codes are 0x2266 to 0x2269. The rest of the beacon set starts at
		/// 0x2271.
		/// </summary>
		Query_NearestBeacon = 0x2200 + 0x66,
		ClearBeaconDevices = 0x2200 + 0x67,
		BeaconPingResult = 0x2200 + 0x68,
		SetDeviceLocationOnBeaconMap = 0x2200 + 0x69,

		/// <summary>
		/// Beacon codes run from 0x2271 to 0x227B. The next code, BeaconState, jumps to offset
		/// 0x7D, which is 0x227D.
		/// </summary>
		BeaconSignal = 0x2200 + 0x71, //NS_CONNECT_5
		AddOrUpdate_Beacon = 0x2200 + 0x72, //NS_CONNECT_5
		Delete_Beacon = 0x2200 + 0x73, //NS_CONNECT_5
		Get_AllBeacons = 0x2200 + 0x74, //NS_CONNECT_5
		Set_AllBeacons = 0x2200 + 0x75, //NS_CONNECT_5
		BeaconChanged = 0x2200 + 0x76, //NS_CONNECT_5
		Get_AllBeaconMaps = 0x2200 + 0x77, //NS_CONNECT_5
		Set_BeaconLocation = 0x2200 + 0x78, //NS_CONNECT_5
		Get_BeaconLocation = 0x2200 + 0x79, //NS_CONNECT_5
		Get_BeaconPath = 0x2200 + 0x7A, //NS_CONNECT_5
		Get_BeaconHistory = 0x2200 + 0x7B, //NS_CONNECT_5
		BeaconState = 0x2200 + 0x7D, //NS_CONNECT_5
		BeaconAlarmsChanged = 0x2200 + 0x7E, //NS_CONNECT_5
		Get_BeaconAlarms = 0x2200 + 0x7F, //NS_CONNECT_5
		/// <summary>
		/// Map transfer codes fill 0x2280 to 0x2286. Map_StartUploading, Map_Upload, Map_Finish and
		/// Map_Abort cover the upload direction, while Map_StartDownloading, Map_Download and
		/// Map_ReadyDownload cover the download direction.
		/// </summary>
		Map_StartUploading = 0x2200 + 0x80, //NS_CONNECT_5
		Map_Finish = 0x2200 + 0x81, //NS_CONNECT_5
		Map_Upload = 0x2200 + 0x82, //NS_CONNECT_5
		Map_Abort = 0x2200 + 0x83, //NS_CONNECT_5
		Map_StartDownloading = 0x2200 + 0x84, //NS_CONNECT_5
		Map_Download = 0x2200 + 0x85, //NS_CONNECT_5
		Map_ReadyDownload = 0x2200 + 0x86, //NS_CONNECT_5
		Delete_BeaconFromMap = 0x2200 + 0x87, //NS_CONNECT_5
		BeaconMapChanged = 0x2200 + 0x88, //NS_CONNECT_5
		BeaconLocationChanged = 0x2200 + 0x89, //NS_CONNECT_5
		/// <summary>
		/// The offsets are hex, so after BeaconLocationChanged at 0x89 the next one written is
		/// 0x90. Delete_BeaconMap is therefore 0x2290, and 0x228A to 0x228F come between them.
		/// </summary>
		Delete_BeaconMap = 0x2200 + 0x90, //NS_CONNECT_5

		/// <summary>
		/// Message-template codes take 0x2291 to 0x2294.
		/// </summary>
		MessageTemplate_Upload = 0x2200 + 0x91, //NS_CONNECT_5
		DeleteMessageTemplate = 0x2200 + 0x92, //NS_CONNECT_5
		GetAllMessageTemplates = 0x2200 + 0x93, //NS_CONNECT_5
		MessageTemplateChanged = 0x2200 + 0x94, //NS_CONNECT_5

		/// <summary>
		/// A base of 0x2300 starts here: UartData is 0x2300 and TestRecorderChannels is 0x2301.
		/// ANDed with QueueFlag, 0x2300 still gives 0x2000.
		/// </summary>
		UartData = 0x2300 + 0x00, //NS_CONNECT_5
        TestRecorderChannels = 0x2300 + 0x01, //NS_CONNECT_5


        /// <summary>
        /// SendMessageEx is 0x2311. The private-call pair after it is 0x2312 and 0x2313.
        /// </summary>
        SendMessageEx = 0x2300 + 0x11, //NS_CONNECT_5

        EventManagementPrivateCallRequest = 0x2300 + 0x12, //NS_CONNECT_5
        EventManagementPrivateCallAccepted = 0x2300 + 0x13, //NS_CONNECT_5

        //JOB TICKETING
        AddUpdate_JobTicket = 0x2300 + 0x15, //NS_CONNECT_5
        /// <summary>
        /// The job-ticket codes start at 0x2315. This one, Delete_JobTicket, is 0x2316, and the
        /// sequence continues to CancelJobTicket at 0x2319.
        /// </summary>
        Delete_JobTicket = 0x2300 + 0x16, //NS_CONNECT_5
        Get_AllJobTickets = 0x2300 + 0x17, //NS_CONNECT_5
        AssignJobTicket = 0x2300 + 0x18, //NS_CONNECT_5
        CancelJobTicket = 0x2300 + 0x19, //NS_CONNECT_54
        /// <summary>
        /// The offsets are hex, so the step after 0x19 is written as 0x20. AddUpdate_JobDescriptor
        /// is 0x2320, and the block runs on to ImportBeaconFirebird at 0x2329.
        /// </summary>
        AddUpdate_JobDescriptor = 0x2300 + 0x20, //NS_CONNECT_5
		Delete_JobDescriptor = 0x2300 + 0x21, //NS_CONNECT_5
		Get_AllJobDescriptors = 0x2300 + 0x22, //NS_CONNECT_5
        Get_JobTicketingVisualInfo = 0x2300 + 0x23, //NS_CONNECT_5
        ChangeJobTicketStatus = 0x2300 + 0x24, //NS_CONNECT_5
		AddUpdateCustomJobTicketField = 0x2300 + 0x25, //NS_CONNECT_5
		DeleteCustomJobTicketField = 0x2300 + 0x26, //NS_CONNECT_5
		QueryJobTicketInfoFromRadio = 0x2300 + 0x27, //NS_CONNECT_5
        TestFirebirdConnection = 0x2300 + 0x28, //NS_CONNECT_5
        ImportBeaconFirebird = 0x2300 + 0x29, //NS_CONNECT_5

        /// <summary>
        /// SwiftGetSetCommand is 0x2330. The configuration and licence codes after it take 0x2331
        /// to 0x2337, and the event-profile codes take 0x2338 to 0x233A.
        /// </summary>
        SwiftGetSetCommand = 0x2300 + 0x30, //NS_CONNECT_5

	    GetSwiftConfigurations = 0x2300 + 0x31, //NS_CONNECT_52
        AddUpdateSwiftConfiguration = 0x2300 + 0x32, //NS_CONNECT_52
        DeleteSwiftConfiguration = 0x2300 + 0x33, //NS_CONNECT_52
        GetSwiftLicenseLimit = 0x2300 + 0x34, //NS_CONNECT_52
        SetSwiftLicense = 0x2300 + 0x35, //NS_CONNECT_52
        RequestRadioSwiftConfiguration = 0x2300 + 0x36, //NS_CONNECT_52
        GetSwiftLicense = 0x2300 + 0x37, //NS_CONNECT_52

        GetSwiftEventProfiles = 0x2300 + 0x38, //NS_CONNECT_53
        AddUpdateSwiftEventProfile = 0x2300 + 0x39, //NS_CONNECT_53
        DeleteSwiftEventProfile = 0x2300 + 0x3A, //NS_CONNECT_53

        /// <summary>
        /// TestZebraPrinter is 0x2340 and SendRawDataToRadio is 0x2341.
        /// </summary>
        TestZebraPrinter = 0x2300 + 0x40, //NS_CONNECT_55

        SendRawDataToRadio = 0x2300 + 0x41, //NS_CONNECT_55

        /// <summary>
        /// Route codes run from 0x2345 to 0x234D. AddUpdate_Route is 0x2345, Start_Route is 0x2348
        /// and GetRoutesByFilter is 0x234D.
        /// </summary>
        AddUpdate_Route = 0x2300 + 0x45, //NS_CONNECT_57
		Delete_Route = 0x2300 + 0x46, //NS_CONNECT_57
		Get_AllRoutes = 0x2300 + 0x47, //NS_CONNECT_57
		Start_Route = 0x2300 + 0x48, //NS_CONNECT_57
		Stop_Route = 0x2300 + 0x49, //NS_CONNECT_57
        SetRoutePointState = 0x2300 + 0x4A, //NS_CONNECT_57
        SetRoutePointNote = 0x2300 + 0x4B, //NS_CONNECT_57
        SetRouteState = 0x2300 + 0x4C, //NS_CONNECT_57
        GetRoutesByFilter = 0x2300 + 0x4D, //NS_CONNECT_57

		/// <summary>
		/// This block of events starts at 0x2350. It covers 0x2350 to 0x2357, then 0x2359, then
		/// 0x2360 to 0x2370, which is Event_CustomJobTicketFieldChanged.
		/// </summary>
		Event_SwiftCountChanged = 0x2300 + 0x50, //NS_CONNECT_52
        Event_LANRINIXLockChanged = 0x2300 + 0x51, //NS_CONNECT_53

        Event_RouteChanged = 0x2300 + 0x52, //NS_CONNECT_57
        Event_SipConfigChanged = 0x2300 + 0x53, //NS_CONNECT_57
        Event_InitTransmitResult = 0x2300 + 0x54, //NS_CONNECT_51

        Event_CustomMapObjectsChanged = 0x2300 + 0x55, 
        Event_SerialPortChanged = 0x2300 + 0x56,

        Event_SipPhoneUserChanged = 0x2300 + 0x57,
        Event_GpsProfilesChanged = 0x2300 + 0x59,

        Event_LicenseExpiration = 0x2300 + 0x60,
        Event_NotifyDispatcher = 0x2300 + 0x61,

        Event_ManageChannel = 0x2300 + 0x62,

        Event_TlmProfilesChanged = 0x2300 + 0x63, //NS_CONNECT_52

        Event_SosCallBoxChanged = 0x2300 + 0x64, //NS_CONNECT_54

        Event_TagCollectionChanged = 0x2300 + 0x67, //NS_CONNECT_54

        Event_AdminUserGroupsChanged = 0x2300 + 0x68, //NS_CONNECT_54
        
        Event_TagSupervisorCollectionChanged = 0x2300 + 0x69, //NS_CONNECT_54

        Event_LicenseUpdateExpiration = 0x2300 + 0x6B, //NS_CONNECT_54
        Event_SwiftEventProfilesChanged = 0x2300 + 0x6C, //NS_CONNECT_54
        Event_UnregisteredTagCollectionChanged = 0x2300 + 0x6D, //NS_CONNECT_54
        Event_RfReaderCollectionChanged = 0x2300 + 0x6E, //NS_CONNECT_54

        Event_IOStateChanged = 0x2300 + 0x6F, //NS_CONNECT_54

        Event_CustomJobTicketFieldChanged = 0x2300 + 0x70,  //NS_CONNECT_54

        /// <summary>
        /// The geocoding codes are 0x2371 and 0x2372. The lock description and unlock codes are
        /// 0x2375 and 0x2376.
        /// </summary>
        GetCoordinates = 0x2300 + 0x71, //NS_CONNECT_56
        GetAddress = 0x2300 + 0x72, //NS_CONNECT_56
        GetAllLANRINIXLockerDescription = 0x2300 + 0x75, //NS_CONNECT_56
        UnlockLANRINIX = 0x2300 + 0x76, //NS_CONNECT_56

        /// <summary>
        /// Custom map-object codes are 0x2380 to 0x2382. The range and profile codes follow at
        /// 0x2384 to 0x2388, and Event_ProfileChanged is 0x2389.
        /// </summary>
        GetCustomMapObjectsIconSet = 0x2300 + 0x80,
        AddOrUpdate_CustomMapObject = 0x2300 + 0x81,
        Delete_CustomMapObject = 0x2300 + 0x82,

        AddBeaconsRange = 0x2300 + 0x84,
        AddDevicesRange = 0x2300 + 0x85,
        Get_AllProfiles = 0x2300 + 0x86,
        AddOrUpdate_Profile = 0x2300 + 0x87,
        Delete_Profile = 0x2300 + 0x88,

		Event_ProfileChanged = 0x2300 + 0x89, //NS_CONNECT_59

        /// <summary>
        /// The email and SMS configuration codes, together with the job-ticket list codes, occupy
        /// 0x2390 to 0x2397.
        /// </summary>
        Get_AllEmailConfig = 0x2300 + 0x90,

        Get_AllSmsProfiles = 0x2300 + 0x91,
		AddOrUpdate_SmsProfile = 0x2300 + 0x92,
		Delete_SmsProfile = 0x2300 + 0x93,
		Event_SmsProfileChanged = 0x2300 + 0x94,
        Get_AllSmsConfig = 0x2300 + 0x95,

        Get_AllJobTicketsChangeStatus = 0x2300 + 0x96,

        Get_AllCustomJobTicketFields = 0x2300 + 0x97,

        /// <summary>
        /// A base of 0x2400 starts here. GetSerialPorts is 0x2400, GetExternalConnections is 0x2401
        /// and GetModbusConnections is 0x2402.
        /// </summary>
        GetSerialPorts = 0x2400 + 0x00, //NS_CONNECT_54
        GetExternalConnections = 0x2400 + 0x01, //NS_CONNECT_54
        GetModbusConnections = 0x2400 + 0x02, //NS_CONNECT_54

        /// <summary>
        /// LockUnlockByRadioId is 0x2410, GetRssiData is 0x2421 and GetServerLog is 0x2422.
        /// </summary>
        LockUnlockByRadioId = 0x2400 + 0x10, //NS_CONNECT_54

        GetRssiData = 0x2400 + 0x21, //NS_CONNECT_54

        GetServerLog = 0x2400 + 0x22,

        /// <summary>
        /// GPS-profile codes are 0x2430 to 0x2432.
        /// </summary>
        Get_GpsProfiles = 0x2400 + 0x30, //NS_CONNECT_56
        AddUpdate_GpsProfile = 0x2400 + 0x31, //NS_CONNECT_56
        Delete_GpsProfile = 0x2400 + 0x32, //NS_CONNECT_56

        /// <summary>
        /// The SOS call-box codes run from 0x2440 to 0x2445, starting with Get_SosCallBox.
        /// </summary>
        Get_SosCallBox = 0x2400 + 0x40, //NS_CONNECT_54
        SosCallBox_ConfirmSos = 0x2400 + 0x41, //NS_CONNECT_54
        SosCallBox_ResetAlarm = 0x2400 + 0x42, //NS_CONNECT_54
        SosCallBox_RequestInfo = 0x2400 + 0x43, //NS_CONNECT_54
        SosCallBox_GetLog = 0x2400 + 0x44, //NS_CONNECT_54
        SosCallBox_ManageConf = 0x2400 + 0x45, //NS_CONNECT_54

        /// <summary>
        /// Tag, tag-supervisor and RF-reader codes fill 0x2450 to 0x2459.
        /// Delete_AllUnregisteredTags is 0x2458 and Get_AllUnregisteredTags is 0x2459.
        /// </summary>
        Get_AllTags = 0x2400 + 0x50, //NS_CONNECT_54
        AddOrUpdate_Tag = 0x2400 + 0x51, //NS_CONNECT_54
        Delete_Tag = 0x2400 + 0x52, //NS_CONNECT_54
        Get_AllTagSupervisors = 0x2400 + 0x53, //NS_CONNECT_54
        AddOrUpdate_TagSupervisor = 0x2400 + 0x54, //NS_CONNECT_54
        Delete_TagSupervisor = 0x2400 + 0x55, //NS_CONNECT_54

        AddOrUpdate_RfReader = 0x2400 + 0x56, //NS_CONNECT_54
        Delete_UnregisteredTag = 0x2400 + 0x57, //NS_CONNECT_54
        Delete_AllUnregisteredTags = 0x2400 + 0x58, //NS_CONNECT_54
        Get_AllUnregisteredTags = 0x2400 + 0x59, //NS_CONNECT_54

        /// <summary>
        /// The lone-worker codes are 0x2460 to 0x2462. The reader and tag-detecting codes are
        /// 0x2470 to 0x2472.
        /// </summary>
        NoteLoneWorkerDispatcher = 0x2400 + 0x60, //NS_CONNECT_54
        LoneWorkerDispatcherAlarm = 0x2400 + 0x61, //NS_CONNECT_54
        ResetLoneWorkerDispatcher = 0x2400 + 0x62, //NS_CONNECT_54

        Get_AllRfReaders = 0x2400 + 0x70, //NS_CONNECT_54
        Delete_RfReader = 0x2400 + 0x71, //NS_CONNECT_54
        AddTagDetectingTask = 0x2400 + 0x72, //NS_CONNECT_54

        /// <summary>
        /// A base of 0x2500 starts here. The three configuration events are 0x2500 to 0x2502, and
        /// the job-ticket template and server-task events are 0x2503 and 0x2504.
        /// </summary>
        Event_SipPhoneAliasChanged = 0x2500 + 0x00, //NS_CONNECT_7
        Event_SipProfileChanged = 0x2500 + 0x01, //NS_CONNECT_7
        Event_SipPhoneRedirectChanged = 0x2500 + 0x02, //NS_CONNECT_7

        Event_JobTicketTemplateChanged = 0x2500 + 0x03, //NS_CONNECT_9
        Event_ServerTaskChanged = 0x2500 + 0x04,

        Event_ScadaTagValuesChanged = 0x2500 + 0x05,
        Event_ScadaDeviceStateChanged = 0x2500 + 0x06,
        Event_CustomTagStateChanged = 0x2500 + 0x07,

        /// <summary>
        /// CheckUpdateTelemetryObject is 0x2523. The query and tag codes run on from 0x2524.
        /// </summary>
        CheckUpdateTelemetryObject = 0x2500 + 0x23,

        AddOrUpdate_ScadaQuery = 0x2500 + 0x24,
        GetScadaQueries = 0x2500 + 0x25,
        Delete_ScadaQuery = 0x2500 + 0x26,
        ModbusConfigsChanged = 0x2500 + 0x27,
        SendCommandScadaDevice = 0x2500 + 0x28,
        AddOrUpdate_CustomTag = 0x2500 + 0x29,
        /// <summary>
        /// The offsets are hex, so GetCustomTags is written as 0x30 right after 0x29 and has the
        /// value 0x2530. CheckCustomTag is 0x2531.
        /// </summary>
        GetCustomTags = 0x2500 + 0x30,
        CheckCustomTag = 0x2500 + 0x31,

        /// <summary>
        /// The virtual-device pair is 0x2540 and 0x2541. The camera pair is 0x2546 and 0x2547.
        /// </summary>
        Event_VirtualModbusDeviceChanged = 0x2500 + 0x40,
        Change_VirtualModbusDevice = 0x2500 + 0x41,
        
        IpCamera_Command = 0x2500 + 0x46,
        Event_IpCameraChanged = 0x2500 + 0x47,

        /// <summary>
        /// Radio-status profile codes run from 0x2550 to 0x2555. SendRadioStatus is 0x2555.
        /// </summary>
        Event_RadioStatusProfilesChanged = 0x2500 + 0x50,
        Admin_CreateRadioStatusProfile = 0x2500 + 0x51,
		Admin_DeleteRadioStatusProfile = 0x2500 + 0x52,
		Admin_UpdateRadioStatusProfile = 0x2500 + 0x53,
		Admin_QueryRadioStatusConfig = 0x2500 + 0x54,
        SendRadioStatus = 0x2500 + 0x55,

        /// <summary>
        /// Job-ticket template codes are 0x2560 to 0x2564, and ExecuteTaskAction is 0x2570.
        /// </summary>
        Get_JobTicketTemplates = 0x2500 + 0x60,
        AddUpdate_JobTicketTemplate = 0x2500 + 0x61,
        Delete_JobTicketTemplate = 0x2500 + 0x62,
        SetDefault_JobTicketTemplate = 0x2500 + 0x63,
        GetRadioJobTicketTemplates = 0x2500 + 0x64,

        ExecuteTaskAction = 0x2500 + 0x70,

		//
		//Slave Station messages.
		//
		SpRequest = 0x01000100,
		/// <summary>
		/// SpRequest, SpReply and SpEvent are SourcePoint (0x01000000) plus 0x100, 0x200 and 0x400.
		/// The Sp* codes below add a queue bit and an offset to one of these three bases.
		/// </summary>
		SpReply = 0x01000200,
		SpEvent = 0x01000400,

		// SlaveStation - All slave station messages combined.
		SpRequestAuthorize = SpRequest + Fast + 1,
		/// <summary>
		/// SpRequestGetState is 0x01000100 + Fast 0x1000 + 2 = 0x01001102, and SpRequestAuthorize
		/// just above is 0x01001101. Fast is declared near the end of the enum, but it can still be
		/// used here.
		/// </summary>
		SpRequestGetState = SpRequest + Fast + 2,
		SpRequestGetServices = SpRequest + Fast + 3,
		SpRequestGetAbonentService = SpRequest + Fast + 4,
		SpRequestReset = SpRequest + Fast + 5,
		SpRequestEnableEvents = SpRequest + Fast + 8,

		SpRequestOpenVoice = SpRequest + Fast + 9,
		SpRequestCloseVoice = SpRequest + Fast + 0xA,

		SpRequestConfirm = SpRequest + Fast + 0xB,
        /// <summary>
        /// SpRequestCancelTask is 0x0100110C. The request series continues to
        /// SpRequestDisconnectServer at 0x0100110F, and every one of these carries the Fast bit.
        /// </summary>
        SpRequestCancelTask = SpRequest + Fast + 0xC,

		SpRequestForwardData = SpRequest + Fast + 0xD,

        SpRequestConnectServer = SpRequest + Fast + 0xE,
        SpRequestDisconnectServer = SpRequest + Fast + 0xF,

		//Rep
		SpReplySuccess = SpReply + Slow + 1,
		/// <summary>
		/// Replies mostly use Slow: SpReplyError is 0x01000200 + 0x2000 + 2 = 0x01002202.
		/// SpReplyGetAbonentService and SpReplyOpenVoice use Fast instead and come out as
		/// 0x01001206 and 0x01001209.
		/// </summary>
		SpReplyError = SpReply + Slow + 2,
		SpReplyGetState = SpReply + Slow + 3,
		SpReplyGetServices = SpReply + Slow + 4,
		SpReplyAuthorize = SpReply + Slow + 5,
		SpReplyGetAbonentService = SpReply + Fast + 6,

		SpReplyTaskQueued = SpReply + Slow + 7,
		SpReplyOpenVoice = SpReply + Fast + 9,

		/// <summary>
		/// SpReplyYesNo is 0x01000200 + 0x2000 + 0xA = 0x0100220A.
		/// </summary>
		SpReplyYesNo = SpReply + Slow + 0xA,

		//Event
		SpEventStateChanged = SpEvent + Slow + 1,
		/// <summary>
		/// SpEventTaskFinished is 0x01000400 + 0x2000 + 2 = 0x01002402. SpEventStateChanged is
		/// 0x01002401.
		/// </summary>
		SpEventTaskFinished = SpEvent + Slow + 2,

        /// <summary>
        /// The events below switch to Fast: SpEventConfirm is 0x01001403. SpEventServicesChanged
        /// goes back to Slow and is 0x01002408.
        /// </summary>
        SpEventConfirm = SpEvent + Fast + 3,
        SpEventForwardData = SpEvent + Fast + 4,
        SpEventMonitor = SpEvent + Fast + 5,
        SpEventTaskProgress = SpEvent + Fast + 6,
        SpEventSystemEvent = SpEvent + Fast + 7,

        SpEventServicesChanged = SpEvent + Slow + 8, //SLAVE_3


        /// <summary>
        /// StartFan and StopFan have no family base, so they are 0x2670 and 0x2671 even though they
        /// are declared among the Sp* members. Where a member is declared never changes its value.
        /// </summary>
        StartFan = 0x2600 + 0x70, //NS_CONNECT_59
        StopFan = 0x2600 + 0x71, //NS_CONNECT_59

		/// <summary>
		/// The registration requests mix queue bits. SpRequestRegistrationCheck is 0x01002111
		/// (Slow), while SpRequestRegistrationPing is 0x01001112 (Fast).
		/// </summary>
		SpRequestRegistrationCheck = SpRequest + Slow + 0x11,
		SpRequestRegistrationPing = SpRequest + Fast + 0x12,
		SpRequestChangeLockState = SpRequest + Slow + 0x13,
		SpRequestSetRefreshInterval = SpRequest + Slow + 0x14,
		SpRequestRegistrationUpdate = SpRequest + Slow + 0x15,
		SpRequestRegistrationBindToGroup = SpRequest + Slow + 0x16,
		SpRequestRegistrationUnbindFromGroup = SpRequest + Slow + 0x17,
		SpRequestConfigureSet = SpRequest + Slow + 0x18,
		SpRequestConfigureGet = SpRequest + Slow + 0x19,
		SpRequestGetAbonentRoute = SpRequest + Slow + 0x1A,
		/// <summary>
		/// SpReplyGetAbonentRoute is 0x01002211 and SpEventRegistrationChanged is 0x01002411. Each
		/// reuses offset 0x11 on a different base.
		/// </summary>
		SpReplyGetAbonentRoute = SpReply + Slow + 0x11,
		SpEventRegistrationChanged = SpEvent + Slow + 0x11,
		SpEventBeaconChanged = SpEvent + Slow + 0x12,

		//
		// Voice.
		//		
		SpRequestVoiceOpenSession = SpRequest + Voice + 0x21,
		/// <summary>
		/// The Sp voice codes mostly carry the Voice bit. SpRequestVoiceOpenSession is 0x01000100 +
		/// 0x4000 + 0x21 = 0x01004121, and SpRequestVoiceCloseSession is 0x01004122.
		/// </summary>
		SpRequestVoiceCloseSession = SpRequest + Voice + 0x22,
		SpRequestVoiceBeginTransmit = SpRequest + Voice + 0x23,
		SpRequestVoiceEndTransmit = SpRequest + Voice + 0x24,
		/// <summary>
		/// SpRequestVoiceOpenMonitoring uses Fast instead of Voice, giving 0x01001125.
		/// SpRequestVoiceSetVolume uses Voice and is 0x01004128.
		/// </summary>
		SpRequestVoiceOpenMonitoring = SpRequest + Fast + 0x25,
		SpRequestVoiceTerminateTransmit = SpRequest + Voice + 0x26,
		SpRequestVoiceSendSignal = SpRequest + Fast + 0x27,
		SpRequestVoiceSetVolume = SpRequest + Voice + 0x28,
		SpRequestVoiceGetVolume = SpRequest + Fast + 0x29,
		SpRequestVoiceStartScan = SpRequest + Fast + 0x2A,
		SpRequestVoiceStopScan = SpRequest + Fast + 0x2B,
		SpRequestVoiceCloseMonitoring = SpRequest + Fast + 0x2C,
		SpRequestVoiceRedirect = SpRequest + Fast + 0x2D,
		SpRequestVoiceSendExtendedFunction = SpRequest + Fast + 0x2E,
		/// <summary>
		/// SpReplyVoiceOpenSession is 0x01004221, the request value with 0x100 replaced by 0x200.
		/// SpReplyVoiceGetVolume is Fast, at 0x01001222.
		/// </summary>
		SpReplyVoiceOpenSession = SpReply + Voice + 0x21,
		SpReplyVoiceGetVolume = SpReply + Fast + 0x22,
		/// <summary>
		/// The voice events are 0x01004421 and 0x01004422. SpEventVoiceForwardFunctionRequest uses
		/// Fast and is 0x01001423.
		/// </summary>
		SpEventVoiceSessionChanged = SpEvent + Voice + 0x21,
		SpEventVoiceSignalReceived = SpEvent + Voice + 0x22,
		SpEventVoiceForwardFunctionRequest = SpEvent + Fast + 0x23,


		//
		// Radio.
		SpRequestRadioGetMode = SpRequest + Fast + 0x31,
		/// <summary>
		/// Radio requests start at offset 0x31. SpRequestRadioGetMode is 0x01001131, and
		/// SpRequestRadioSetChannelZone is 0x01001132.
		/// </summary>
		SpRequestRadioSetChannelZone = SpRequest + Fast + 0x32,
		SpRequestRadioUpdateConfig = SpRequest + Fast + 0x33,
		/// <summary>
		/// SpRequestRadioQueryChannelZone uses Slow and is 0x01002134. Its reply,
		/// SpReplyRadioQueryChannelZone, is 0x01002234.
		/// </summary>
		SpRequestRadioQueryChannelZone = SpRequest + Slow + 0x34,
		SpRequestRadioUpdateIOConfig = SpRequest + Fast + 0x35,
		SpRequestSendIOCommand = SpRequest + Fast + 0x36,
		SpReplyRadioGetMode = SpReply + Slow + 0x31,
		SpReplyRadioSetChannelZone = SpReply + Slow + 0x32,
		SpReplyRadioQueryChannelZone = SpReply + Slow + 0x34,
		/// <summary>
		/// The radio events are 0x01002431 to 0x01002433.
		/// </summary>
		SpEventRadioModeChanged = SpEvent + Slow + 0x31,
		SpEventIOConfigChanged = SpEvent + Slow + 0x32,
		SpEventIOStateChanged = SpEvent + Slow + 0x33,


		//
		// Signalling.
		//
		SpRequestSignalingCallAlert = SpRequest + Slow + 0x41,
		/// <summary>
		/// The signalling requests are Slow, from 0x01002141 to 0x01002143.
		/// SpEventSignalingCallAlertReceived is 0x01002441.
		/// </summary>
		SpRequestSignalingKillRadio = SpRequest + Slow + 0x42,
		SpRequestSignalingAnnounceStatus = SpRequest + Slow + 0x43,
		SpEventSignalingCallAlertReceived = SpEvent + Slow + 0x41,
		/// <summary>
		/// The remaining signalling events use Fast. SpEventSignalingEmergencyReceived is
		/// 0x01001442, and the status-announcement event is 0x01001444.
		/// </summary>
		SpEventSignalingEmergencyReceived = SpEvent + Fast + 0x42,
		SpEventSignalingEventReceived = SpEvent + Fast + 0x43,
		SpEventSignalingStatusAnnouncementReceived = SpEvent + Fast + 0x44,

		//
		// Text messages.
		SpRequestTextMessagesSendMessage = SpRequest + Slow + 0x51, 
		/// <summary>
		/// The text-message requests are 0x01002151 and 0x01002152.
		/// SpEventTextMessagesMessageReceived is 0x01002451.
		/// </summary>
		SpRequestTextMessagesRegisterAbonent = SpRequest + Slow + 0x52,
		SpEventTextMessagesMessageReceived = SpEvent + Slow + 0x51,

		//
		// Data gathering. 
		//
		SpRequestLocationStartTrigger = SpRequest + Slow + 0x61,
		/// <summary>
		/// Location requests run from 0x01002161 to 0x01002164, and SpReplyLocationQuery is
		/// 0x01002261. The location events are 0x01002461 and 0x01002462.
		/// </summary>
		SpRequestLocationStopTrigger = SpRequest + Slow + 0x62,
		SpRequestLocationQuery = SpRequest + Slow + 0x63,
		SpRequestLocationQueryHistory = SpRequest + Slow + 0x64,
		SpReplyLocationQuery = SpReply + Slow + 0x61,
		SpEventLocationChanged = SpEvent + Slow + 0x61,
		SpEventLocationTriggerChanged = SpEvent + Slow + 0x62,

		//
		// Telemetry.
		//
		SpRequestTelemetryRefreshGauges = SpRequest + Slow + 0x71,
		/// <summary>
		/// Telemetry requests run from 0x01002171 to 0x01002174. The reply is 0x01002271, and the
		/// events are 0x01002471 and 0x01002472.
		/// </summary>
		SpRequestTelemetryQueryGauges = SpRequest + Slow + 0x72,
		SpRequestTelemetrySetGauge = SpRequest + Slow + 0x73,
        SpRequestTelemetrySetUart = SpRequest + Slow + 0x74,
		SpReplyTelemetryQueryGauges = SpReply + Slow + 0x71,

		SpEventTelemetryRefreshGauges = SpEvent + Slow + 0x71,
		SpEventTelemetryChangeGauge = SpEvent + Slow + 0x72,

		//
		// User data.
		//
		SpRequestUserDataSend = SpRequest + Slow + 0x81,
		/// <summary>
		/// SpRequestUserDataSend is 0x01002181 and SpEventUserDataReceived is 0x01002481.
		/// </summary>
		SpEventUserDataReceived = SpEvent + Slow + 0x81,

		//
		// Swift.
		//
		SpRequestSwiftV1LocationAndTelemetry = SpRequest + Slow + 0x91,
		/// <summary>
		/// The first Swift series uses offsets 0x91 to 0x93, giving requests 0x01002191 to
		/// 0x01002193 and events 0x01002491 and 0x01002492. The second series uses 0xA1 to 0xA3.
		/// </summary>
		SpRequestSwiftV1History = SpRequest + Slow + 0x92,
		SpRequestSwiftV1Config = SpRequest + Slow + 0x93,
		SpEventSwiftV1PacketReceived = SpEvent + Slow + 0x91,
		SpEventSwiftV1HistoryItemReceived = SpEvent + Slow + 0x92,

		SpRequestSwiftV2LocationAndTelemetry = SpRequest + Slow + 0xA1,
		SpRequestSwiftV2History = SpRequest + Slow + 0xA2,
		SpRequestSwiftV2Config = SpRequest + Slow + 0xA3,

        /// <summary>
        /// The output-pin requests are 0x010021A4 and 0x010021A5, and
        /// SpRequestSwiftV2SendTextMessage is 0x010021A6.
        /// </summary>
        SpRequestSwiftV1SetOutputPins = SpRequest + Slow + 0xA4,
        SpRequestSwiftV2SetOutputPins = SpRequest + Slow + 0xA5,

        SpRequestSwiftV2SendTextMessage = SpRequest + Slow + 0xA6,

		SpEventSwiftV2PacketReceived = SpEvent + Slow + 0xA1,
		SpEventSwiftV2HistoryItemReceived = SpEvent + Slow + 0xA2,

		/// <summary>
		/// Job-ticket requests run from 0x010021B1 to 0x010021B4. The matching events are
		/// 0x010024B1 to 0x010024B3.
		/// </summary>
		SpRequestJobTicketsSendAssign = SpRequest + Slow + 0xB1,

		SpRequestJobTicketsSendModify = SpRequest + Slow + 0xB2,
        SpRequestJobTicketsSendCancel = SpRequest + Slow + 0xB3,
        SpRequestJobTicketsSendQuery = SpRequest + Slow + 0xB4,
		SpEventJobTicketsCreateReceived = SpEvent + Slow + 0xB1,
		SpEventJobTicketsModifyReceived = SpEvent + Slow + 0xB2,
		SpEventJobTicketsDeleteReceived = SpEvent + Slow + 0xB3,

		//----------------------
		// Monitoring messages.
		//----------------------

		MsGetConfig = MonitoringServer + Slow + 0x01,
		/// <summary>
		/// The monitoring codes add Slow and an offset directly to MonitoringServer (0x02000000),
		/// without the +0x100 request field the Sp codes use. MsGetConfig is 0x02002001 and
		/// MsReadyForEvents is 0x02002002.
		/// </summary>
		MsReadyForEvents = MonitoringServer + Slow + 0x02,
		MsGetRepeaters = MonitoringServer + Slow + 0x03,

		MsGetRepeaterStates = MonitoringServer + Slow + 0x05,
		MsGetDatabaseInfo = MonitoringServer + Slow + 0x06,
		MsBackupDatabase = MonitoringServer + Slow + 0x07,
		MsGetAdvancedServerConfig = MonitoringServer + Slow + 0x08,	//more complete request then MsGetConfig
		MsGetChanelBySlotLoading = MonitoringServer + Slow + 0x09,

		/// <summary>
		/// MsGpsExportRequest is 0x02002011 and MsFrequencyUsageReguest is 0x02002012.
		/// </summary>
		MsGpsExportRequest = MonitoringServer + Slow + 0x11,
		MsFrequencyUsageReguest = MonitoringServer + Slow + 0x12,	
		/// <summary>
		/// Offsets here go past 0xFF, and the declaration order does not follow numeric order.
		/// MsLoadCallsHandledByRulesRequest is 0x02002173, while MsLoadBlackouts a few lines down
		/// is 0x02002164.
		/// </summary>
		MsLoadCallsHandledByRulesRequest        = MonitoringServer + Slow + 0x173,
		MsLoadCallRulesRequest = MonitoringServer + Slow + 0x174,
		MsSetCallRulesRequest = MonitoringServer + Slow + 0x175,
		MsChannelUsageV2Request = MonitoringServer + Slow + 0x167,
		MsBlackoutReviewCommandV3Request = MonitoringServer + Slow + 0x168,
		MsLoadBlackouts = MonitoringServer + Slow + 0x164,
		MsLoadBlackoutPartyRequest = MonitoringServer + Slow + 0x165,
		MsConcurrenceReviewCommandRequest = MonitoringServer + Slow + 0x176,

		MsLogRecordToFileRequest = MonitoringServer + Slow + 0x169,

		/// <summary>
		/// MsEventSystemStateChanged is 0x02002202 and MsEventSystemPeersChanged is 0x02002103. The
		/// notification and report codes after them fall between 0x02002104 and 0x02002172.
		/// </summary>
		MsEventSystemStateChanged = MonitoringServer + Slow + 0x202,
		MsEventSystemPeersChanged = MonitoringServer + Slow + 0x103,
		MsEventSystemMessageBunch = MonitoringServer + Slow + 0x104,
		MsGetNotificationMessageList = MonitoringServer + Slow + 0x108,
		MsGetNotificationSettings = MonitoringServer + Slow + 0x109,
		MsSetNotificationSettings = MonitoringServer + Slow + 0x110,
		MsEventNotificationMessage = MonitoringServer + Slow + 0x111,
		MsGetGroupTrafficReporting = MonitoringServer + Slow + 0x113,
		MsEventRdacRssiMessage = MonitoringServer + Slow + 0x117,
		RequestRdacCommand = MonitoringServer + Slow + 0x119,
		MsQueryDataInfoRequest = MonitoringServer + Slow + 0x123,
		MsQueryDataMessageInfoRequest = MonitoringServer + Slow + 0x137,
		MsShowServerConfig = MonitoringServer + Slow + 0x121,
		MsGetEventLog = MonitoringServer + Slow + 0x122,
		MsQueryUnitIDsRequest = MonitoringServer + Slow + 0x124,
		MsSetUnitIDsRequest = MonitoringServer + Slow + 0x125,
		MsEventAliasListChanged = MonitoringServer + Slow + 0x126,
		MsGetAllAliases = MonitoringServer + Slow + 0x129,
		MsRegisterSlotAudioClient = MonitoringServer + Slow + 0x130,
		MsUnregisterSlotAudioClient = MonitoringServer + Slow + 0x131,
		MsSystemUsageChanged = MonitoringServer + Slow + 0x139,
		MsSystemInfoRequest = MonitoringServer + Slow + 0x152,
		MsDataSessionRequest = MonitoringServer + Slow + 0x170,
		MsDataSessionResponse = MonitoringServer + Slow + 0x171,
		MsRepeaterInterfaceControlRequest = MonitoringServer + Slow + 0x172,
		MsStatRequest = MonitoringServer + Slow + 0x112,

		/// <summary>
		/// These events add no queue bit. MsEventRadioDown is 0x02000500, so ANDing it with
		/// QueueFlag gives 0. The repeater events start at 0x02000600, and
		/// MsEventEnterpriseServiceStateChanged is 0x02000657.
		/// </summary>
		MsEventRadioDown = MonitoringServer + 0x500,
		MsEventRadioActive = MonitoringServer + 0x501,
		MsEventRadioMonitorFailed = MonitoringServer + 0x502,
		MsEventRadioMonitorStarted = MonitoringServer + 0x503,
		MsEventRepeaterDisconnected = MonitoringServer + 0x600,
		MsEventRepeaterConnected = MonitoringServer + 0x601,
		MsEventChannelNoChanged = MonitoringServer + 0x602,
		MsEventOperationStateChanged = MonitoringServer + 0x603,
		MsEventTransmitPwrLvlChanged = MonitoringServer + 0x604,
		MsEventRepeaterTrafficOverflow = MonitoringServer + 0x605,
		MsEventSystemBlackout = MonitoringServer + 0x606,
		MsEventMototrboStationProxyChangedNotification = MonitoringServer + 0x607,
		MsEventEnterpriseStateChanged = MonitoringServer + 0x656,
		MsEventEnterpriseServiceStateChanged = MonitoringServer + 0x657,

		/// <summary>
		/// The alarm series builds on MonitoringServer + 0xC00, so MsEvent_RxAlarm is 0x02000C00.
		/// Every offset stays below 0x400, which keeps these values clear of the queue bits.
		/// </summary>
		MsEvent_RxAlarm = MonitoringServer + 0xC00 + 0x00,
		MsEvent_Receiver_EEPROM_Corruption_Type_1 = MonitoringServer + 0xC00 + 0x01,
		MsEvent_Receiver_EEPROM_Corruption_Type_2 = MonitoringServer + 0xC00 + 0x02,
		MsEvent_Receiver_EEPROM_Corruption_Type_3 = MonitoringServer + 0xC00 + 0x03,
		MsEvent_RX_Revision_Failure = MonitoringServer + 0xC00 + 0x04,
		MsEvent_TxAlarm = MonitoringServer + 0xC00 + 0x05,
		MsEvent_FanAlarm = MonitoringServer + 0xC00 + 0x06,
		MsEvent_PA_EEPROM_Corruption_Type_1 = MonitoringServer + 0xC00 + 0x07,
		MsEvent_PA_EEPROM_Corruption_Type_2 = MonitoringServer + 0xC00 + 0x08,
		MsEvent_PA_EEPROM_Corruption_Type_3 = MonitoringServer + 0xC00 + 0x09,
		/// <summary>
		/// Offsets in the alarm series are hex and jump from 0x09 to 0x10.
		/// MsEvent_PA_Revision_Failure is therefore 0x02000C10, and the series ends at 0x02000C73.
		/// </summary>
		MsEvent_PA_Revision_Failure = MonitoringServer + 0xC00 + 0x10,
		MsEvent_Exciter_EEPROM_Corruption_Type_1 = MonitoringServer + 0xC00 + 0x11,
		MsEvent_Exciter_EEPROM_Corruption_Type_2 = MonitoringServer + 0xC00 + 0x12,
		MsEvent_Exciter_EEPROM_Corruption_Type_3 = MonitoringServer + 0xC00 + 0x13,
		MsEvent_TX_Revision_Failure = MonitoringServer + 0xC00 + 0x14,
		MsEvent_Transmitter_Power_Minor_Alarm_2db = MonitoringServer + 0xC00 + 0x15,
		MsEvent_Transmitter_Power_Minor_Alarm_3db = MonitoringServer + 0xC00 + 0x16,
		MsEvent_Transmitter_Power_Major_Alarm_3db = MonitoringServer + 0xC00 + 0x17,
		MsEvent_PA_Gain_Alarm = MonitoringServer + 0xC00 + 0x18,
		MsEvent_Exciter_Final_Amp_Alarm = MonitoringServer + 0xC00 + 0x19,
		MsEvent_Exciter_Driver_Amp_Alarm = MonitoringServer + 0xC00 + 0x20,
		MsEvent_RF_Power_Control_Alarm = MonitoringServer + 0xC00 + 0x21,
		MsEvent_Reference_Incompatibility = MonitoringServer + 0xC00 + 0x22,
		MsEvent_Interoperability_Between_Exciter_and_PA = MonitoringServer + 0xC00 + 0x23,
		MsEvent_AC_Power_Alarm = MonitoringServer + 0xC00 + 0x24,
		MsEvent_PA_Voltage_Minor_Alarm = MonitoringServer + 0xC00 + 0x25,
		MsEvent_PA_Voltage_Major_Alarm = MonitoringServer + 0xC00 + 0x26,
		MsEvent_PA_Voltage_Alarm_High = MonitoringServer + 0xC00 + 0x27,
		MsEvent_Volt_8_Supply_Alarm = MonitoringServer + 0xC00 + 0x28,
		MsEvent_Volt_10_Supply_Alarm = MonitoringServer + 0xC00 + 0x29,
		MsEvent_Incorrect_Carrier_Frequency = MonitoringServer + 0xC00 + 0x30,
		MsEvent_Incorrect_Codeplug_for_MTR2000_PA = MonitoringServer + 0xC00 + 0x31,
		MsEvent_Temp_Alarm = MonitoringServer + 0xC00 + 0x32,
		MsEvent_VSWR_Minor_Alarm = MonitoringServer + 0xC00 + 0x33,
		MsEvent_VSWR_Major_Alarm = MonitoringServer + 0xC00 + 0x34,
		MsEvent_Ext_Circulator_Temp = MonitoringServer + 0xC00 + 0x35,
		MsEvent_External_ref_clock = MonitoringServer + 0xC00 + 0x36,
		MsEvent_Circ_temperature = MonitoringServer + 0xC00 + 0x37,
		MsEvent_V_OMNI_for_PA = MonitoringServer + 0xC00 + 0x38,
		MsEvent_RAS_Failure = MonitoringServer + 0xC00 + 0x39,
		MsEvent_External_ref_clock_internal_fallback_Unlock = MonitoringServer + 0xC00 + 0x40,
		MsEvent_Modem_Voltage_Failure = MonitoringServer + 0xC00 + 0x41,
		MsEvent_Modem_Module_ID_Failure = MonitoringServer + 0xC00 + 0x42,
		MsEvent_Receiver_Signal_Strength_Indication_Too_Low = MonitoringServer + 0xC00 + 0x43,
		MsEvent_PA_Final_Over_Current = MonitoringServer + 0xC00 + 0x44,
		MsEvent_PA_Module_ID_Failure = MonitoringServer + 0xC00 + 0x45,
		MsEvent_PA_Communication_Failure = MonitoringServer + 0xC00 + 0x46,
		MsEvent_PA_Program_Failure = MonitoringServer + 0xC00 + 0x47,
		MsEvent_PA_Final_Over_Temperature = MonitoringServer + 0xC00 + 0x48,
		MsEvent_Power_Amplifier_Over_Voltage = MonitoringServer + 0xC00 + 0x49,
		MsEvent_Power_Supply_Over_Voltage = MonitoringServer + 0xC00 + 0x50,
		MsEvent_Power_Supply_Over_Current = MonitoringServer + 0xC00 + 0x51,
		MsEvent_Power_Supply_Fan_Failure = MonitoringServer + 0xC00 + 0x52,
		MsEvent_Power_Supply_Module_ID_Failure = MonitoringServer + 0xC00 + 0x53,
		MsEvent_Power_Supply_Over_Temperature = MonitoringServer + 0xC00 + 0x54,
		MsEvent_Bad_Battery = MonitoringServer + 0xC00 + 0x55,
		MsEvent_Low_Battery = MonitoringServer + 0xC00 + 0x56,
		MsEvent_Battery_Disconnected = MonitoringServer + 0xC00 + 0x57,
		MsEvent_Power_Supply_Communication_Failure = MonitoringServer + 0xC00 + 0x58,
		MsEvent_Front_Panel_Board_Module_ID_Failure = MonitoringServer + 0xC00 + 0x59,
		MsEvent_Modem_PA_Failure = MonitoringServer + 0xC00 + 0x60,
		MsEvent_Modem_Fan_Failure = MonitoringServer + 0xC00 + 0x61,
		MsEvent_Forced_Rest_Failure = MonitoringServer + 0xC00 + 0x62,
		MsEvent_Illegal_Carrier = MonitoringServer + 0xC00 + 0x63,
		MsEvent_Power_Supply_Program_Failure = MonitoringServer + 0xC00 + 0x64,
		MsEvent_Wireline_Board_Module_ID_Failure = MonitoringServer + 0xC00 + 0x65,
		MsEvent_Power_Supply_Hardware_Version_Incorrect = MonitoringServer + 0xC00 + 0x66,
		MsEvent_Front_Panel_Board_Communication_Failure = MonitoringServer + 0xC00 + 0x67,
		MsEvent_Front_Panel_Board_Program_Failure = MonitoringServer + 0xC00 + 0x68,
		MsEvent_PA_Hardware_Version_Incorrect = MonitoringServer + 0xC00 + 0x69,
		MsEvent_Front_Panel_Board_Hardware_Version_Incorrect = MonitoringServer + 0xC00 + 0x70,
		MsEvent_Wireline_Board_Hardware_Version_Incorrect = MonitoringServer + 0xC00 + 0x71,
		MsEvent_Chassis_Hardware_Version_Incorrect = MonitoringServer + 0xC00 + 0x72,
		MsEvent_PSU_Incompatible_DC_Supply = MonitoringServer + 0xC00 + 0x73,

		/// <summary>
		/// MsGetRepeaterUsages is 0x02002140. The station codes that follow run up to
		/// MsEventMototrboStationMessage at 0x02002163.
		/// </summary>
		MsGetRepeaterUsages = MonitoringServer + Slow + 0x140,
		MsGetStationProxies = MonitoringServer + Slow + 0x142,
		MsEventMototrboStationProxyChanged = MonitoringServer + Slow + 0x143,
		MsEventMototrboStationChanged = MonitoringServer + Slow + 0x144,
		MsEventMototrboStationMessage = MonitoringServer + Slow + 0x163,

		MsDumpMessageRequest = MonitoringServer + Slow + 0x149,

		MsGetServerTime = MonitoringServer + Slow + 0x132,

		MsGetLicenseInfoSync = MonitoringServer + Slow + 0x133,

		MsGetFetchRcmDataReport = MonitoringServer + Slow + 0x136,

		MsReportingAllDataRequest = MonitoringServer + Slow + 0x153,
		MsDataReviewReportRequest = MonitoringServer + Slow + 0x154,
		MsGroupTrafficReportRequest = MonitoringServer + Slow + 0x155,
		MsSubscribersTrafficReportRequest = MonitoringServer + Slow + 0x156,
		MsSubscriberTrafficRequest = MonitoringServer + Slow + 0x157,
		MsMonitoringMapReportRequest = MonitoringServer + Slow + 0x158,
		MsRssiLevelsReportRequest = MonitoringServer + Slow + 0x159,

		/// <summary>
		/// MsMobileTEST is 0x02000000 + 0x2000 + 0x999 = 0x02002999. The offset is below 0x1000, so
		/// the value stays clear of the Fast and Voice bits.
		/// </summary>
		MsMobileTEST = MonitoringServer + Slow + 0x999,

		/// <summary>
		/// MsForgetAllDevices is 0x020020A0.
		/// </summary>
		MsForgetAllDevices = MonitoringServer + Slow + 0xA0,

		// Login.
		MsLoginPKeyRequest = MsAuthServer + Slow + 1,
		/// <summary>
		/// The login codes build on MsAuthServer, which is declared further down as 0x02000900.
		/// MsLoginRequest is 0x02000900 + 0x2000 + 2 = 0x02002902.
		/// </summary>
		MsLoginRequest = MsAuthServer + Slow + 2,

		MsLogoutRequest = MsAuthServer + Slow + 3,
		MsPing = MsAuthServer + Slow + 4,

		MsUserDisconnectedDueToBan = MsAuthServer + Slow + 5,
		MsUserDisconnectedDueToAuthTimeout = MsAuthServer + Slow + 6,

		MsUserDisconnected = MsAuthServer + Slow + 7,

		RSAPKeyRequest = MsAuthServer + Slow + 8,
		RSAPKeyResponse = MsAuthServer + Slow + 9,
		/// <summary>
		/// AESKey is 0x0200290A. The key-exchange pair just above it, RSAPKeyRequest and
		/// RSAPKeyResponse, is 0x02002908 and 0x02002909.
		/// </summary>
		AESKey = MsAuthServer + Slow + 0xA,

		// Account/User requests/replies/events.
		MsClientDeviceUdpateRequest = MsAuthServer + Slow + 0xB,

		/// <summary>
		/// The account codes here build on MonitoringServer, not on MsAuthServer. MsBanRequest is
		/// 0x02002070, and MsRemoveBanRequest is 0x02002074.
		/// </summary>
		MsBanRequest = MonitoringServer + Slow + 0x70,
		MsAccountDeleteRequest = MonitoringServer + Slow + 0x71,
		MsAccountEditRequest = MonitoringServer + Slow + 0x72,
		MsAccountAddRequest = MonitoringServer + Slow + 0x73,
		MsRemoveBanRequest = MonitoringServer + Slow + 0x74,

		/// <summary>
		/// The account query codes are 0x02002080 to 0x02002083. The account events below them are
		/// 0x02002090 to 0x02002092.
		/// </summary>
		MsGetAccounts = MonitoringServer + Slow + 0x80,
		MsGetAccountChangeLog = MonitoringServer + Slow + 0x81,
		MsGetUsers = MonitoringServer + Slow + 0x82,
		MsGetAccountsExtended = MonitoringServer + Slow + 0x83,

		MsEventAccountsChanged = MonitoringServer + Slow + 0x90,
		MsEventUsersChanged = MonitoringServer + Slow + 0x91,
		MsEventAccountBanned = MonitoringServer + Slow + 0x92,

		/// <summary>
		/// MsRequest, MsReply and MsEvent are MonitoringServer plus 0x100, 0x200 and 0x400:
		/// 0x02000100, 0x02000200 and 0x02000400.
		/// </summary>
		MsRequest = 0x02000100,
		MsReply = 0x02000200,
		MsEvent = 0x02000400,

        /// <summary>
        /// MsAuthServer is MonitoringServer + 0x900, so ANDing it with ProtocolFlag gives
        /// 0x02000000. The login codes above can use it even though it is declared after them.
        /// </summary>
        MsAuthServer = 0x02000900,

		//----------------------
		// Administration tool, 
		//----------------------

		NT_LogonClient = QuamemexTalkServer + Slow + 0x00,

		/// <summary>
		/// NT_LogoutClient is 0x06000000 + Fast + 1 = 0x06001001. NT_LogonClient, with offset 0 and
		/// Slow, is 0x06002000.
		/// </summary>
		NT_LogoutClient = QuamemexTalkServer + Fast + 0x01,

		NT_ClientConnectionChanged = QuamemexTalkServer + Slow + 0x02,
		NT_ReadyForEvents = QuamemexTalkServer + Slow + 0x03,
		NT_TaskCompleted = QuamemexTalkServer + Slow + 0x04,

		NT_GetServerConfiguration = QuamemexTalkServer + Slow + 0x05,
		NT_SetServerConfiguration = QuamemexTalkServer + Slow + 0x06,

		NT_OpenAudioChannel = QuamemexTalkServer + Slow + 0x07,
		NT_CloseAudioChannel = QuamemexTalkServer + Slow + 0x08,

		NT_GetAllRadioUnits = QuamemexTalkServer + Slow + 0x09,
		NT_AddNewRadioUnit = QuamemexTalkServer + Slow + 0x0A,
		NT_DeleteRadioUnit = QuamemexTalkServer + Slow + 0x0B,
		NT_UpdateRadioUnit = QuamemexTalkServer + Slow + 0x0C,

		NT_NewRadioUnitAdded = QuamemexTalkServer + Slow + 0x0D,
		NT_RadioUnitDeleted = QuamemexTalkServer + Slow + 0x0E,
		NT_RadioUnitOnline = QuamemexTalkServer + Slow + 0x0F,
		NT_RadioUnitOffline = QuamemexTalkServer + Slow + 0x10,
		NT_PresenseInNetwork = QuamemexTalkServer + Slow + 0x11,
		NT_RadioUnitUpdated = QuamemexTalkServer + Slow + 0x12,
		NT_UnregisteredRadioAdded = QuamemexTalkServer + Slow + 0x13,

		/// <summary>
		/// This member is built from HyTracksServer (0x04000000), not from QuamemexTalkServer. Its
		/// value is 0x04002014, the same number as HT_TestDbCommand.
		/// </summary>
		NT_UnregisteredGroupAdded = HyTracksServer + Slow + 0x14,

		NT_GetNetworkInterfaces = QuamemexTalkServer + Slow + 0x15,

		NT_GetAudioPlayers = QuamemexTalkServer + Slow + 0x16,

		NT_GetAudioRecorders = QuamemexTalkServer + Slow + 0x17,

		NT_AUXStatusesDeleteRequest	= QuamemexTalkServer + Slow + 0x18,

		NT_AUXStatusReport = QuamemexTalkServer + Slow + 0x19,

		NT_ResetGpsTrigger = QuamemexTalkServer + Slow + 0x1A,

		NT_GPSLocationReport = QuamemexTalkServer + Slow + 0x1B,
		NT_SetGPSLocationRequest = QuamemexTalkServer + Slow + 0x1C,

		NT_TextMessageReport	= QuamemexTalkServer + Slow + 0x1D,
		NT_TextMessageRequest	= QuamemexTalkServer + Slow + 0x1E,

		/// <summary>
		/// NT_CallAlertRequest uses Fast and is 0x0600101F.
		/// </summary>
		NT_CallAlertRequest		= QuamemexTalkServer + Fast + 0x1F,

		NT_RegistrationReport = QuamemexTalkServer + Slow + 0x20,
		NT_GetRepaeters = QuamemexTalkServer + Slow + 0x21,
		NT_RemoteMonitorRequest = QuamemexTalkServer + Slow + 0x22,
		
		NT_RequestLocation = QuamemexTalkServer + Slow + 0x23,

		NT_GetRecentMessagesRequest = QuamemexTalkServer + Slow + 0x24,

		NT_ToggleRadioUnitBlockState = QuamemexTalkServer + Fast + 0x25,
		NT_MasterStationStateChanged = QuamemexTalkServer + Fast + 0x26,
		NT_StatusBrushesRequest = QuamemexTalkServer + Slow + 0x27,
		NT_StatusesRequest = QuamemexTalkServer + Slow + 0x28,

		NT_RequestAUXStatusRequest = QuamemexTalkServer + Slow + 0x29,
		NT_SendStatusToRadio = QuamemexTalkServer + Slow + 0x2A,
		NT_SendRemoteRegroupingRegToRadio = QuamemexTalkServer + Slow + 0x2B,
		NT_SendRemoteUngroupingToRadio = QuamemexTalkServer + Slow + 0x2C,

		/// <summary>
		/// The transmit reports carry the Voice bit. NT_TransmitChangedReport is 0x0600402D, and
		/// NT_TransmitEnd is 0x06004030.
		/// </summary>
		NT_TransmitChangedReport = QuamemexTalkServer + Voice + 0x2D,
		NT_TransmitWrapperChangedReport = QuamemexTalkServer + Voice + 0x2E,

		NT_TransmitBegin		= QuamemexTalkServer + Voice + 0x2F,
		NT_TransmitEnd			= QuamemexTalkServer + Voice + 0x30,

		NT_VoiceSessionBegun	= QuamemexTalkServer + Slow + 0x31,
		NT_GetVoicePorts		= QuamemexTalkServer + Slow + 0x32,
		NT_StartSipCall			= QuamemexTalkServer + Slow + 0x33,

		/// <summary>
		/// NT_RadioModeChangedReport and NT_ChannelChangeRequest use Fast and are 0x06001034 and
		/// 0x06001035.
		/// </summary>
		NT_RadioModeChangedReport = QuamemexTalkServer + Fast + 0x34,
		NT_ChannelChangeRequest	= QuamemexTalkServer + Fast + 0x35,

		NT_VoiceDataLogRequest = QuamemexTalkServer + Slow + 0x36,
		NT_VoiceDataLogReport = QuamemexTalkServer + Slow + 0x37,

		NT_GetAllMessagesReport = QuamemexTalkServer + Slow + 0x38,

		NT_StopGPSPooling = QuamemexTalkServer + Slow + 0x39,
		NT_StartGPSPooling = QuamemexTalkServer + Slow + 0x3A,
		NT_StartGPSPoolingWithNewSettings = QuamemexTalkServer + Slow + 0x3B,

		/// <summary>
		/// The file-upload codes are 0x0600203C to 0x06002041. The console codes after them run up
		/// to NT_RequestConsoleFile at 0x06002047.
		/// </summary>
		NT_BeginUploadFile = QuamemexTalkServer + Slow + 0x3C, 
		NT_UploadFilePart = QuamemexTalkServer + Slow + 0x3D, 
		NT_FinishUploadFile	= QuamemexTalkServer + Slow + 0x3E,
		NT_ReadyForNextPart	= QuamemexTalkServer + Slow + 0x3F,
		NT_BeginUploadFileResponse = QuamemexTalkServer + Slow + 0x40,
		NT_RequestFile = QuamemexTalkServer + Slow + 0x41,

		NT_RequstUpdateConsole	= QuamemexTalkServer + Slow + 0x42,
		NT_GetServerTimeOffset = QuamemexTalkServer + Slow + 0x43,
		NT_GetServerVersion	= QuamemexTalkServer + Slow + 0x44,
		NT_GetConsoleFileNames = QuamemexTalkServer + Slow + 0x45,
		NT_SendMainEvent		= QuamemexTalkServer + Slow + 0x46,
		NT_RequestConsoleFile = QuamemexTalkServer + Slow + 0x47,

		//----------------------
		// History tool.
		// And also
		// Database Management Tool.
		//
		HT_LogonClient = HyTracksServer + Slow + 0x00,

		/// <summary>
		/// HT_LogoutClient is 0x04000000 + Fast + 1 = 0x04001001. HT_LogonClient is 0x04002000.
		/// </summary>
		HT_LogoutClient = HyTracksServer + Fast + 0x01,

		HT_ClientConnectionChanged = HyTracksServer + Slow + 0x02,
		HT_ReadyForEvents = HyTracksServer + Slow + 0x03,
		HT_TaskCompleted = HyTracksServer + Slow + 0x04,

		HT_GetServerConfiguration = HyTracksServer + Slow + 0x05,
		HT_SetServerConfiguration = HyTracksServer + Slow + 0x06,

		/// <summary>
		/// The configuration and port change events use Fast and are 0x04001007 and 0x04001008.
		/// </summary>
		HT_ServerConfigChanged = HyTracksServer + Fast + 0x07,
		HT_ServerPortsChanged = HyTracksServer + Fast + 0x08,

		HT_OpenAudioChannel = HyTracksServer + Slow + 0x09,
		HT_CloseAudioChannel = HyTracksServer + Slow + 0x0A,

		/// <summary>
		/// HT_GetAllRadioUnits is 0x04002010. Offsets in this family are hex.
		/// </summary>
		HT_GetAllRadioUnits = HyTracksServer + Slow + 0x10,
		HT_AddNewRadioUnit = HyTracksServer + Slow + 0x11,
		HT_DeleteRadioUnit = HyTracksServer + Slow + 0x12,
		HT_UpdateRadioUnit = HyTracksServer + Slow + 0x13,

		HT_TestDbCommand = HyTracksServer + Slow + 0x14,
		HT_CreateDbCommand = HyTracksServer + Slow + 0x15,
		HT_UpdateDbCommand = HyTracksServer + Slow + 0x16,

		HT_GetSqlServers = HyTracksServer + Slow + 0x17,
		HT_GetDatabases = HyTracksServer + Slow + 0x18,

		HT_DataBaseChanged = HyTracksServer + Slow + 0x19,

		HT_GetAllRadioGroups = HyTracksServer + Slow + 0x1A,
		HT_AddNewRadioGroup = HyTracksServer + Slow + 0x1B,
		HT_DeleteRadioGroup = HyTracksServer + Slow + 0x1C,
		HT_UpdateRadioGroup = HyTracksServer + Slow + 0x1D,

		HT_NewRadioUnitAdded = HyTracksServer + Slow + 0x20,
		HT_RadioUnitDeleted = HyTracksServer + Slow + 0x21,
		HT_RadioUnitOnline = HyTracksServer + Slow + 0x22,
		HT_RadioUnitOffline = HyTracksServer + Slow + 0x23,
		HT_PresenseInNetwork = HyTracksServer + Slow + 0x24,
		HT_RadioUnitUpdated = HyTracksServer + Slow + 0x25,

		HT_UnregisteredRadioAdded = HyTracksServer + Slow + 0x26,

		/// <summary>
		/// HT_UpgradeDbCommand is 0x04002027. The radio-group events that follow are 0x0400202A to
		/// 0x0400202C.
		/// </summary>
		HT_UpgradeDbCommand = HyTracksServer + Slow + 0x27,
		HT_NewRadioGroupAdded = HyTracksServer + Slow + 0x2A,
		HT_RadioGroupUpdated = HyTracksServer + Slow + 0x2B,
		HT_RadioGroupDeleted = HyTracksServer + Slow + 0x2C,

		HT_UnregisteredGroupAdded = HyTracksServer + Slow + 0x2D,

		/// <summary>
		/// The master-station codes are 0x04002030 to 0x04002032. HT_MasterStationRemoved is
		/// 0x04002037.
		/// </summary>
		HT_GetMasterStations = HyTracksServer + Slow + 0x30,
		HT_SetMasterStation = HyTracksServer + Slow + 0x31,
		HT_TestMasterStation = HyTracksServer + Slow + 0x32,

		HT_GetNetworkInterfaces = HyTracksServer + Slow + 0x33,
		HT_GetAudioPlayers = HyTracksServer + Slow + 0x34,
		HT_GetAudioRecorders = HyTracksServer + Slow + 0x35,

		HT_MasterStationRemoved = HyTracksServer + Slow + 0x37,

		HT_ResetGpsTrigger = HyTracksServer + Slow + 0x40,
		HT_GPSLocationReport = HyTracksServer + Slow + 0x41,
		HT_SetGPSLocationRequest = HyTracksServer + Slow + 0x42,

		HT_TextMessageReport = HyTracksServer + Slow + 0x43,
		HT_TextMessageRequest = HyTracksServer + Slow + 0x44,

		HT_CallAlertRequest = HyTracksServer + Fast + 0x45,

		HT_RegistrationReport = HyTracksServer + Slow + 0x46,
		HT_RemoteMonitorRequest = HyTracksServer + Slow + 0x47,

		/// <summary>
		/// HT_RadioEmergency, with Fast + 0x48, is 0x04001048. HT_RequestLocation, with Slow +
		/// 0x48, is 0x04002048. The two values differ only in the queue bits.
		/// </summary>
		HT_RadioEmergency = HyTracksServer + Fast + 0x48,

		HT_RequestLocation = HyTracksServer + Slow + 0x48,

		HT_GetRecentMessagesRequest = HyTracksServer + Slow + 0x4F,

		HT_ToggleRadioUnitBlockState = HyTracksServer + Fast + 0x49,

		/// <summary>
		/// HT_MasterStationStateChanged, with Fast + 0x50, is 0x04001050.
		/// HT_GetAccountsInformation, with Slow + 0x50, is 0x04002050.
		/// </summary>
		HT_MasterStationStateChanged = HyTracksServer + Fast + 0x50,

		HT_GetAccountsInformation = HyTracksServer + Slow + 0x50,
		HT_SetAccountsInformation = HyTracksServer + Slow + 0x51,
		HT_AccountsInformationChanged	= HyTracksServer + Slow + 0x52,
		HT_CurrentAccountWasChanged = HyTracksServer + Slow + 0x53,

		/// <summary>
		/// The HT transmit codes carry the Voice bit and run from 0x04004060 to 0x04004062.
		/// </summary>
		HT_TransmitChangedReport = HyTracksServer + Voice + 0x60,

		HT_TransmitBegin = HyTracksServer + Voice + 0x61,
		HT_TransmitEnd = HyTracksServer + Voice + 0x62,

		HT_VoiceSessionBegun = HyTracksServer + Slow + 0x63,

		HT_RadioModeChangedReport = HyTracksServer + Fast + 0x75,
		HT_ChannelChangeRequest = HyTracksServer + Fast + 0x76,

		HT_GetAllMessagesReport = HyTracksServer + Slow + 0x80,

		/// <summary>
		/// The HT upload codes run from 0x040020E0 to 0x040020E4. The gateway events are 0x040020E5
		/// and 0x040020E6.
		/// </summary>
		HT_BeginUploadFile = HyTracksServer + Slow + 0xE0, 
		HT_UploadFilePart = HyTracksServer + Slow + 0xE1, 
		HT_FinishUploadFile = HyTracksServer + Slow + 0xE2,
		HT_ReadyForNextPart = HyTracksServer + Slow + 0xE3,
		HT_BeginUploadFileResponse = HyTracksServer + Slow + 0xE4,

		HT_GatewayConnectionChangedEvent= HyTracksServer + Slow + 0xE5,
		HT_GatewayConfigChangedEvent = HyTracksServer + Slow + 0xE6,

		HT_RequestFile = HyTracksServer + Slow + 0xEA,
		HT_RequstUpdateConsole	= HyTracksServer + Slow + 0xEB,

		HT_GetServerTimeOffset = HyTracksServer + Slow + 0xFE,
		/// <summary>
		/// HT_GetServerVersion is 0x04000000 + 0x2000 + 0xFFF = 0x04002FFF, and
		/// HT_GetServerTimeOffset above it is 0x040020FE.
		/// </summary>
		HT_GetServerVersion = HyTracksServer + Slow + 0xFFF,

		/// <summary>
		/// The licence codes add no Slow bit: HT_GetServerLicense is 0x0400FFFE and
		/// HT_SetServerLicense is 0x0400FFFF. ANDed with QueueFlag, each gives 0xF000.
		/// </summary>
		HT_GetServerLicense = HyTracksServer + 0xFFFE,
		HT_SetServerLicense = HyTracksServer + 0xFFFF,

		//----------------------
		// HyTracks Gateway Configuration tool.
		//
		HTG_Connect = HyTracksGateway + Slow + 0x01,
		/// <summary>
		/// The gateway codes build on HyTracksGateway (0x08000000). HTG_GetConfig is 0x08002002,
		/// HTG_Connect is 0x08002001 and HTG_Update is 0x08002020.
		/// </summary>
		HTG_GetConfig = HyTracksGateway + Slow + 0x02,
		HTG_SetConfig = HyTracksGateway + Slow + 0x03,

		HTG_Update = HyTracksGateway + Slow + 0x20,

		//
		//----------------------
		// Zenrorel client.
		ZENRORELRequest = 0x09000100,
		/// <summary>
		/// ZENRORELRequest, ZENRORELReply and ZENRORELEvent are ZENROREL (0x09000000) plus 0x100,
		/// 0x200 and 0x400.
		/// </summary>
		ZENRORELReply = 0x09000200,
		ZENRORELEvent = 0x09000400,

		/// <summary>
		/// ZENRORELRequestLogon is 0x09001102. The object requests use Slow and are 0x09002104 and
		/// 0x09002105.
		/// </summary>
		ZENRORELRequestLogon = ZENRORELRequest + Fast + 2,
		ZENRORELRequestLogout = ZENRORELRequest + Fast + 3,

		ZENRORELRequestGetObjects = ZENRORELRequest + Slow + 4,
		ZENRORELRequestObjectChange = ZENRORELRequest + Slow + 5,

		ZENRORELRequestGetTransmits = ZENRORELRequest + Fast + 6,
		ZENRORELRequestAudioPath = ZENRORELRequest + Fast + 7,

		/// <summary>
		/// The transmit requests carry Voice: ZENRORELRequestInitTransmit is 0x09004108 and
		/// ZENRORELRequestEndTransmit is 0x0900410A.
		/// </summary>
		ZENRORELRequestInitTransmit = ZENRORELRequest + Voice + 8,
		ZENRORELRequestBeginTransmit = ZENRORELRequest + Voice + 9,
		ZENRORELRequestEndTransmit = ZENRORELRequest + Voice + 10,

		ZENRORELRequestGetRegisteredClients = ZENRORELRequest + Slow + 11,

		ZENRORELRequestServerConfig = ZENRORELRequest + Slow + 12,
		ZENRORELRequestGetTransmitHistory = ZENRORELRequest + Slow + 13,
		ZENRORELRequestGetAudio = ZENRORELRequest + Slow + 14,

		/// <summary>
		/// ZENRORELRequestLogonFinish is 0x0900110F.
		/// </summary>
		ZENRORELRequestLogonFinish = ZENRORELRequest + Fast + 0x0F,

		/// <summary>
		/// The replies add no queue bit, only an offset. ZENRORELReplyError has offset 0, which
		/// makes it the same number as ZENRORELReply, 0x09000200. ZENRORELReplyGetAudio is
		/// 0x0900020B.
		/// </summary>
		ZENRORELReplyError = ZENRORELReply + 0,
		ZENRORELReplyEmpty = ZENRORELReply + 1,
		ZENRORELReplyLogon = ZENRORELReply + 2,

		ZENRORELReplyLogout = ZENRORELReply + 3,

		ZENRORELReplyGetObjects = ZENRORELReply + 4,
		ZENRORELReplyObjectChange = ZENRORELReply + 5,

		ZENRORELReplyGetTransmits = ZENRORELReply + 6,
		ZENRORELReplyAudioPath = ZENRORELReply + 7,

		ZENRORELReplyGetRegisteredClients = ZENRORELReply + 8,
		ZENRORELReplyServerConfig = ZENRORELReply + 9,
		ZENRORELReplyGetTransmitHistory = ZENRORELReply + 10,
		ZENRORELReplyGetAudio = ZENRORELReply + 11,

		/// <summary>
		/// ZENRORELEventCommandError has offset 0 and equals ZENRORELEvent, 0x09000400. The other
		/// events run from 0x09000405 to 0x0900040F.
		/// </summary>
		ZENRORELEventCommandError = ZENRORELEvent + 0,

		ZENRORELEventObjectChanged = ZENRORELEvent + 5,
		ZENRORELEventTransmitChanged = ZENRORELEvent + 6,

		ZENRORELEventMonitorTrainRegister = ZENRORELEvent + 8,
		ZENRORELEventRadioStateChanged = ZENRORELEvent + 9,
		ZENRORELEventLocationChanged = ZENRORELEvent + 10,
		ZENRORELEventRadioCallAlert = ZENRORELEvent + 11,
		ZENRORELEventRadioEmergency = ZENRORELEvent + 12,
		ZENRORELEventRepeaterStateChanged = ZENRORELEvent + 13,
		ZENRORELEventRegisteredClientChanged = ZENRORELEvent + 14,
		ZENRORELEventStationContactStateChanged = ZENRORELEvent + 15,

		//----------------------
		// Bank calls.
		//
		BankDefault = Bank + 0x100,

		/// <summary>
		/// Ent4Request is 0x5 × 0x1000000 + 0x100 = 0x05000100, which is EnterpriseV4 + 0x100.
		/// Ent4Reply and Ent4Event follow at 0x05000200 and 0x05000400.
		/// </summary>
		Ent4Request = 0x5 * 0x1000000 + 0x100,
		Ent4Reply = 0x5 * 0x1000000 + 0x200,
		Ent4Event = 0x5 * 0x1000000 + 0x400,

		/// <summary>
		/// Ent4RequestLogon is 0x05001102 and Ent4RequestServerMap is 0x05001104.
		/// </summary>
		Ent4RequestLogon = Ent4Request + Fast + 2,
		Ent4RequestLogout = Ent4Request + Fast + 3,
		Ent4RequestServerMap = Ent4Request + Fast + 4,

		/// <summary>
		/// The Ent4 replies are 0x05000200 to 0x05000203. With offset 0, Ent4ReplyError equals
		/// Ent4Reply, and Ent4EventCommandError equals Ent4Event.
		/// </summary>
		Ent4ReplyError = Ent4Reply + 0,
		Ent4ReplyEmpty = Ent4Reply + 1,
		Ent4ReplyLogon = Ent4Reply + 2,

		Ent4ReplyLogout = Ent4Reply + 3,

		Ent4EventCommandError = Ent4Event + 0,

		//----------------------
		// Trace Server.
		//
		TrRequest = 0x3 * 0x1000000 + 0x100,
		/// <summary>
		/// TrReply is 0x3 × 0x1000000 + 0x200 = 0x03000200, on the Tracer base. TrRequest is
		/// 0x03000100 and TrEvent is 0x03000400.
		/// </summary>
		TrReply = 0x3 * 0x1000000 + 0x200,
		TrEvent = 0x3 * 0x1000000 + 0x400,

		/// <summary>
		/// The trace codes add no queue bit: TrRequestConnect is 0x03000101, TrReplyResult is
		/// 0x03000201 and TrEventMessage is 0x03000401.
		/// </summary>
		TrRequestConnect = TrRequest + 1,
		TrRequestFilter = TrRequest + 2,
		TrRequestDisconnect = TrRequest + 3,

		TrReplyResult = TrReply + 1,

		TrEventMessage = TrEvent + 1,

		/// <summary>
		/// Fast, Slow and Voice are single bits, 12, 13 and 14. Many members above add one of them,
		/// and ANDing such a member with one of them shows whether that bit is set.
		/// </summary>
		Fast = 0x1000,
		Slow = 0x2000,
		Voice	= 0x4000,

		/// <summary>
		/// QueueFlag (0xF000) masks bits 12 to 15. For SpRequestAuthorize, 0x01001101 AND 0xF000 =
		/// 0x1000, which is Fast. For Event_VoiceStatus, 0x4120 AND 0xF000 = 0x4000, which is
		/// Voice.
		/// </summary>
		QueueFlag = 0xF000,




		/// <summary>
		/// RadioServer is 0, so a zero-initialised CommandEnum equals RadioServer. Each family base
		/// puts a value from 0 to 0xA in bits 24 to 27.
		/// </summary>
		RadioServer = 0 * 0x01000000,
		SourcePoint = 1 * 0x01000000,
		MonitoringServer = 2 * 0x01000000,
		Tracer = 3 * 0x01000000,
		HyTracksServer = 4 * 0x01000000,
		EnterpriseV4 = 0x5 * 0x1000000,
		QuamemexTalkServer = 6 * 0x01000000,
		/// <summary>
		/// HyTracksGateway is 8 × 0x01000000, written in hex. ZENROREL is 0x09000000.
		/// </summary>
		HyTracksGateway = 0x08000000,
		ZENROREL = 0x09000000,
		/// <summary>
		/// Bank is 0x0A000000. BankDefault, declared earlier, is Bank + 0x100 = 0x0A000100.
		/// </summary>
		Bank = 0x0A000000,

		/// <summary>
		/// ProtocolFlag (0x0F000000) masks the family bits. For example, MsGetConfig 0x02002001 AND
		/// 0x0F000000 = 0x02000000, which is MonitoringServer.
		/// </summary>
		ProtocolFlag = 0x0F000000,

		//last 6 digits
		Ping = 0x010000,
		DeliveryAck = 0x030000,
		ConnectRequest = 0x040000,
		ConnectResponse = 0x050000,
		/// <summary>
		/// SystemFlag (0xFF0000) masks bits 16 to 23. For SpRequestAuthorize, 0x01001101 AND
		/// 0xFF0000 = 0, while for Ping it gives 0x010000.
		/// </summary>
		SystemFlag = 0xFF0000
	}
}
