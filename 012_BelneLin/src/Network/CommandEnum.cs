/*
 * Assigns int codes to the commands, replies, events, queue flags, protocol ids and masks of
 * several network protocols, so that one enum can name any of these header values. Values are
 * built from fields that the mask members describe: ProtocolFlag (0x0F000000) holds a 4-bit
 * protocol id, SystemFlag (0x00FF0000) an application code, QueueFlag (0xF000) the queue bits, and
 * bits 0x100, 0x200 and 0x400 form request, reply and event group heads in several protocols, with
 * an id in the low bits. For example, SpRequestAuthorize 16781569 = 0x01001101 splits into
 * SourcePoint, the Fast queue, the request group and id 0x01. Radio server codes have protocol 0,
 * so their top byte is empty. The last region adds alias names that reuse older values.
 */
namespace BelneLin.Network
{
    /// <summary>
    /// The int underlying type lets a member be cast to and from a 32-bit header value. C# accepts
    /// two members with one value. Enum.ToString and Enum.GetName then return one of the names
    /// without stating which, and a switch may list only one of those names as a case label.
    /// </summary>
    public enum CommandEnum : int
    {
        /// <summary>
        /// Zero is also RadioServer and default(CommandEnum), so a field that was never set reads
        /// as None and as the radio server protocol alike.
        /// </summary>
        None = 0,

        // Server_Client:
        SyncRequest = 4097,
        /// <summary>
        /// 4098 = 0x1002: Fast queue bit 0x1000 and id 0x02 under protocol 0. SyncRequest 0x1001,
        /// ServerError 0x1003 and CancelTask 0x1004 form one Fast run, and Continue in the alias
        /// region takes the next id, 4101 = 0x1005. Answer, SystemCommand and BackOfficeResult are
        /// this same value, so 4098 compares equal to all four names.
        /// </summary>
        SyncResponse = 4098,
        /// <summary>
        /// Error, SERVER_ERROR_COMMAND and ServerErrorResponse at the end of the enum are this
        /// value, 4099, as well.
        /// </summary>
        ServerError = 4099,
        CancelTask = 4100,

        //Backup Setting
        QueryBackupSetting = 8531,
        /// <summary>
        /// 8532 = 0x2154: Slow queue bit 0x2000 plus id 0x154. This backup block is numbered above
        /// the event block listed after it (Event_NotifyChangeStatus 8197 = 0x2005), so the order
        /// of members in the source does not follow their values, here or further down.
        /// </summary>
        UpdateBackupSetting = 8532,
        SaveBackupSetting = 8533,
        SaveGpsHistory = 8534,
        Event_NotifyChangeStatus = 8197,
        Event_NotifyMessage = 8198,

        /// <summary>
        /// The Event_ block runs without gaps from 8199 = 0x2007 up to
        /// Event_SwiftConfigurationChanged 8223 = 0x201F, all in the Slow queue, and Device_Command
        /// then takes 0x2020.
        /// </summary>
        Event_DeviceGroupsChanged = 8199,
        Event_DevicesChanged = 8200,
        Event_DeviceStateChanged = 8201,
        Event_DeviceLocationChanged = 8202,
        Event_AdminUsersChanged = 8203,
        Event_DeviceTelemetryChanged = 8204,
        Event_MapObjectsChanged = 8205,
        Event_ServerStatusChanged = 8206,
        Event_ClientsChanged = 8207,
        Event_WorkflowChanged = 8208,
        Event_PoliciesChanged = 8209,
        Event_ActivePoliciesChanged = 8210,
        Event_ScheduledTasksChanged = 8211,
        Event_RequestToTalk = 8212,
        Event_RequestToTalkProcessed = 8213,
        Event_CrossPatchDescriptorChanged = 8214,
        Event_CrossPatchSessionChanged = 8215,
        Event_AdminRadioUsersChanged = 8216,
        Event_LogicGroupsChanged = 8217,
        Event_UnregisteredDevicesChanged = 8218,
        Event_BinaryPatchModeChanged = 8219,
        Event_BinaryPatchActiveModeChanged = 8220,

        Event_JobTicketChanged = 8221,
        Event_JobStatusDescriptorChanged = 8222,

        Event_SwiftConfigurationChanged = 8223,


        // Device command set
        Device_Command = 8224,
        /// <summary>
        /// 8225 = 0x2021. Device codes go up by one from Device_Command 0x2020 to Delete_DeviceList
        /// 8247 = 0x2037. Event_DeviceListsChanged 8244 falls inside that run, so in this part of
        /// the enum event codes are not kept apart from commands by value.
        /// </summary>
        Get_DeviceState = 8225,
        Delete_Device = 8226,
        Download_DeviceImage = 8227,
        Upload_DeviceImage = 8228,
        GetDevicePath = 8229,
        ResetGpsTrigger = 8230,
        LockDevice = 8231,
        UnlockDevice = 8232,
        Get_LockedDevices = 8233,
        Set_DeviceLocation = 8234,
        Set_GpsEnabled = 8235,
        GetDeviceMasterRadioID = 8236,
        SetDeviceMasterRadioID = 8237,
        QueryActivity = 8238,
        QueryLocation = 8239,
        SetDeviceActive = 8240,
        KillDevice = 8241,
        Get_UnregisteredDevices = 8242,
        GetDevicePathByRadioUser = 8243,
        Event_DeviceListsChanged = 8244,
        Get_AllDeviceLists = 8245,
        AddOrUpdate_DeviceList = 8246,
        Delete_DeviceList = 8247,

        // Device Groups
        Get_AllDeviceGroups = 8248,
        /// <summary>
        /// 8249 = 0x2039 continues directly from Delete_DeviceList 0x2037. The logic group codes
        /// that follow take 0x203C through 0x203F.
        /// </summary>
        AddOrUpdate_DeviceGroup = 8249,
        Delete_DeviceGroup = 8250,
        AddDeviceGroupsRange = 8251,

        //Logic Group
        Get_AllLogicGroups = 8252,
        AddOrUpdate_LogicGroups = 8253,
        Delete_LogicGroup = 8254,
        AddUpdateObjectsInLogicalGroups = 8255,

        //TlmCommands
        PostTmsMessage = 8256,
        /// <summary>
        /// 8257 = 0x2041. TLM codes run from PostTmsMessage 8256 = 0x2040 to PushTmsMessage 8266 =
        /// 0x204A. The status block starts at 8272 = 0x2050, and no member of this enum uses 0x204B
        /// through 0x204F.
        /// </summary>
        Get_AllNotifyMessages	= 8257,
        Download_AudioFile		= 8258,
        PostClientMessage		= 8259,
        SetNotifyComment		= 8260,

        AddNotifyMessage		 = 8261,
        PostUserDataMessage		 = 8262,
        PostTlmCommand          = 8263,
        RefreshTlmCommand        = 8264,
        SendUartTlmCommand       = 8265,
        PushTmsMessage           = 8266,
    
        // Status Command
        Get_AllNotifyChangeStatusMessages = 8272,
        SetNotifyChangeStatusComment = 8273,
        AddNotifyChangeStatusMessage = 8274,
        
        //Custom Comment
        AddUpdateCustomCommentControls = 8276,
        GetCustomCommentControls = 8277,
        AddExtendedNoteToMessage		 = 8278,
        AddExtendedNoteToStatusMessage	 = 8279,

        // Workflow commands
        Get_AllWorkflowCommands = 8288,
        /// <summary>
        /// Workflow codes start at Get_AllWorkflowCommands 8288 = 0x2060, and this is 0x2061. Each
        /// command sits next to its reply by value: WorkflowCommand 0x2063 and WorkflowCommandReply
        /// 0x2064, ExecuteCommand 0x2067 and ExecuteCommandReply 0x2068.
        /// </summary>
        Get_AllWorkflowStatuses = 8289,
        Get_DeviceCommands = 8290,
        WorkflowCommand = 8291,
        WorkflowCommandReply = 8292,
        Workflow_AddOrUpdateStatus = 8293,
        Workflow_DeleteStatus = 8294,

        ExecuteCommand = 8295,
        ExecuteCommandReply = 8296,

        BindToGroup = 8297,
        UnbindFromGroup = 8298,

        /// <summary>
        /// 4208 = 0x1070 carries the Fast queue bit, unlike the Slow admin block below, which
        /// starts at Admin_Login 8320 = 0x2080. The alias Auth has this value.
        /// </summary>
        Admin_AuthRequest	= 4208,

        // Admin & User requests:
        Admin_Login = 8320,
        /// <summary>
        /// 8321 = 0x2081. Admin codes count up from Admin_Login 0x2080, which is the value behind
        /// the aliases cmdLogonClient and LogonClientRequest. Admin_LoginEnd 8326 = 0x2086 backs
        /// cmdLogonEnd.
        /// </summary>
        Admin_GetUsers = 8321,
        Admin_AddOrUpdateUser = 8322,
        Admin_DeleteUser = 8323,
        Admin_SetChannelZone = 8324,
        Admin_QueryChannelZone = 8325,
        Admin_LoginEnd = 8326,
        Admin_TestAdminAccess = 8327,
        Admin_QueryServerStatus = 8328,
        Admin_QueryServerConfig = 8329,
        Admin_ChangePassword = 8330,

        Admin_QueryDatabaseInfo = 8331,
        Admin_UpdateDatabaseInfo = 8332,
        Admin_BackupDatabase = 8333,

        // Telemetry settings
        Admin_QueryTelemetryConfig = 8334,
        Admin_UpdateTelemetryProfile = 8335,

        Admin_QueryTableInfo = 8336,
        Admin_UpdateStationInfo = 8337,
        Admin_ResetMasterStation = 8338,

        Admin_CreateTable = 8339,

        //RadioUser

        RadioUser_Command = 8341,

        //Device to RadioUser
        Admin_AssignRadioUserToDevice = 8343,

        // Users
        Admin_QueryDisconnectUser = 8344,
        Admin_DisconnectUser = 8345,

        Admin_QueryDatabasesList = 8346,
        Admin_CreateTelemetryProfile = 8347,
        Admin_DeleteTelemetryProfile = 8348,

        Admin_AddMissedAllocationData = 8349,
        Admin_QueryServerLicense = 8350,
        Admin_QueryChannelZoneList = 8351,
        Admin_QueryBackupPath = 8352,
        Admin_DispatcherActivity = 8353,

        // Server parameters
        Admin_GetScanConfig = 8354,
        Admin_SetScanConfig = 8355,

        // Set Master IO States
        Admin_SendMasterIOCommand = 8356,
        Admin_RefreshMasterIOState = 8357,

        // Configurations
        Admin_ServerConfig = 8358,
        Admin_GetConfigFile = 8359,
     
        //Request to talk
        Admin_GetRequestToTalkProfile = 8360,
        Admin_SetRequestToTalkProfile = 8361,

        Admin_GetServerParam = 8362,
        Admin_SetServerParam = 8363,

        //Call Priority Config
        Admin_SetPriorityConfig = 8364,

        Admin_TestServerParam = 8366,
        Admin_LogonTest = 8367,

        Admin_GetSipConfig = 8368,
        Admin_SetSipConfig = 8369,

        Admin_UpdateSystemInfo = 8370,

        Admin_ModifySipPhoneUser = 8372,

        // sip
        Admin_GetSipRegistration = 8373,

        Admin_ModifySipPhoneContact = 8375,

        Admin_GetSipProfiles = 8376,
        Admin_ModifySipProfile = 8377,

        Admin_ModifySipPhoneRedirect = 8379,

        /// <summary>
        /// 8384 = 0x20C0 starts a new run after Admin_ModifySipPhoneRedirect 8379. The alias
        /// Installer has this value.
        /// </summary>
        Admin_InstallerRequest	= 8384,

        Admin_GetUserGroups = 8385,
        Admin_AddOrUpdateUserGroup = 8386,
        Admin_DeleteUserGroup = 8387,

        Admin_SetDispatcherState = 8388,
        Admin_QueryServerState = 8389,

        Admin_EnableOrDisableUser = 8400,

        Admin_GetMFA = 8401,
        Admin_SetMFA = 8402,

        /// <summary>
        /// 4352 = 0x1100: Fast queue and id 0x100, with protocol byte 0. Its 0x100 bits match the
        /// request-group head of the SourcePoint, ZENROREL and other protocols only as a number, so
        /// a test of the 0x100 bit alone, without the protocol, would also match this radio server
        /// code.
        /// </summary>
        Admin_Logoff = 4352,

        // Voice Commands
        Event_VoiceCallStateChanged = 16656,
        
        /// <summary>
        /// 16673 = 0x4121. The voice block shares one run of ids across queues.
        /// Event_VoiceCallStateChanged 16656 = 0x4110 and Voice_BeginTransmit and Voice_EndTransmit
        /// (0x4121, 0x4122) are in the Voice queue. Voice_CallDevice 8483 = 0x2123 is Slow, and
        /// Voice_QueryVoiceCallState 4390 = 0x1126 is Fast. The queue therefore comes from value
        /// &amp; QueueFlag, not from the block a name is listed in.
        /// </summary>
        Voice_BeginTransmit = 16673,

        Voice_EndTransmit = 16674,
        Voice_CallDevice		 = 8483,
        Voice_CallDeviceRemoteControl	 = 8484,
        Voice_QueryVoiceCallState = 4390,
        Voice_MuteVoice = 8488,
        Voice_SetVoiceOptions = 8489,
        Voice_TerminateTransmit = 16682,
        Voice_TransmitSendSignal = 16683,
        Voice_GetVolume = 16684,
        Voice_SetVolume = 16685,
        Voice_MonitorChannel = 16686,
        Voice_ScanChannels = 16687,
        /// <summary>
        /// 8496 = 0x2130 belongs to the voice run even though its name starts with Admin_. The
        /// aliases RegisterVoiceRequest and UnregisterVoiceRequest equal this value and the next
        /// one, 0x2131.
        /// </summary>
        Admin_RegisterVoice = 8496,
        Admin_UnregisterVoice = 8497,

        Voice_SendAudio = 8498,

        //Data Session
        Voice_SetCallTone = 8500,

        Voice_RequestToTalkRequest = 8501,
        Voice_CallDispatcher = 8502,

        Voice_CallDispatcherGroup = 8503,
        Voice_CallGroup = 8504,

        // Sip Voice
        Sip_Conference = 16697,
        /// <summary>
        /// 16698 = 0x413A. The Sip codes are in the Voice queue: Sip_Conference 0x4139 through
        /// Sip_Hold 16703 = 0x413F, while Sip_Mute 16691 = 0x4133 takes a lower id than the rest.
        /// The alias-region SipInvite is the different, Slow value 0x29B3.
        /// </summary>
        Sip_Invite = 16698,
        Sip_Bye = 16699,
        Sip_Accept = 16700,
        Sip_Decline = 16701,
        Sip_Merge = 16702,
        Sip_Hold = 16703,
        Sip_Mute = 16691,

        // Map objects
        Get_AllMapObjects      = 8512,
        /// <summary>
        /// 8513 = 0x2141. Map object codes start at 8512 = 0x2140. The indoor layer codes and
        /// DeleteManyMapObjects 8519 = 0x2147 continue the same run.
        /// </summary>
        AddOrUpdate_MapObject  = 8513,
        Delete_MapObject       = 8514,

        // Indoor Map Layer Container commands
        IndoorLayerContainers_Command = 8515,
        IndoorLayers_Command          = 8516,

        Event_IndoorLayerContainersChanged = 8517,
        Event_IndoorLayersChanged          = 8518,

        DeleteManyMapObjects = 8519,

        // Request from client
        Report_Execute               = 8544,
        Report_ResultRecordset       = 8546,
        Report_ResultRecord          = 8547,
        Report_ResultEnd             = 8548,

        Get_AllClients               = 8560,

        Download_Request = 8576,
        Download_Start = 8577,
        Download_Data = 8578,
        Download_Finish = 8579,
        GetServerAudio = 8580,

        DataSessionRequest = 8581,
        DataSessionResponse = 8582,
        DeleteFileRequest = 8583,


        /// <summary>
        /// 8704 = 0x2200 starts the policy run. Admin_ActivatePolicy 8708 and the alias-region
        /// ActivatePolicy 0x2804 are different values, so comparing one with the other gives false.
        /// </summary>
        Get_AllPolicies = 8704,
        Admin_AddPolicy = 8705,
        Admin_UpdatePolicy = 8706,
        Admin_DeletePolicy = 8707,
        Admin_ActivatePolicy = 8708,
        Get_ActivePolicies = 8709,
        TestPolicyParams = 8710,
        StartStopPolicy = 8711,
        

        //Scheduled Tasks
        Get_AllScheduledTasks = 8768,
        Admin_AddScheduledTask = 8769,
        Admin_UpdateScheduledTask = 8770,
        Admin_DeleteScheduledTask = 8771,


        // Cross Patch
        Get_AllCrossPatchDescriptors = 8784,
        /// <summary>
        /// 8785 = 0x2251. Cross patch codes 8784 to 8789 and the binary patch codes 8790 to 8794
        /// below form one run with no gap.
        /// </summary>
        Admin_AddCrossPatchDescriptor = 8785,
        Admin_UpdateCrossPatchDescriptor = 8786,
        Admin_DeleteCrossPatchDescriptor = 8787,
        Get_AllCrossPatchSessions = 8788,
        Admin_ActivateCrossPatchDescriptor = 8789,

        //Binary Patch
        Get_AllBinaryPatchModes = 8790,
        Admin_AddBinaryPatchMode = 8791,
        Admin_UpdateBinaryPatchMode = 8792,
        Admin_DeleteBinaryPatchMode = 8793,
        Admin_ActivateBinaryPatchMode = 8794,

        // Optionboard commands
        QueryOptionboardEquipped = 8800,

        //History
        History_Execute = 8801,
        HistoryAtMoment = 8802,

        /// <summary>
        /// The beacon codes are not listed in value order. This group takes 8805 to 8809,
        /// BeaconSignal 8817, the Beacon block 8818 to 8821 and the location block 8824 to 8827.
        /// BeaconChanged 8822, Get_AllBeaconMaps 8823, BeaconState 8829, BeaconAlarmsChanged 8830
        /// and Get_BeaconAlarms 8831 fill the gaps from further down. Before a value is picked for
        /// a new member, the whole range has to be checked, not just the last line of a group.
        /// </summary>
        Get_DevicesBeaconLocations = 8805,
        Query_NearestBeacon = 8806,
        ClearBeaconDevices = 8807,
        BeaconPingResult = 8808,
        SetDeviceLocationOnBeaconMap = 8809,

        BeaconSignal = 8817,

        // Beacon
        AddOrUpdate_Beacon = 8818,
        Delete_Beacon = 8819,
        Get_AllBeacons = 8820,
        Set_AllBeacons = 8821,

        // Object and object path location
        Set_ObjectLocation = 8824,
        Get_ObjectLocation = 8825,
        Get_BeaconPath = 8826,
        Get_BeaconHistory = 8827,

        // Map management
        Map_StartUploading = 8832,
        /// <summary>
        /// 8833 = 0x2281. Map transfer codes run from Map_StartUploading 8832 = 0x2280 to
        /// Map_ReadyDownload 8838. Delete_ObjectFromMap 8839 and BeaconMapChanged 8840 continue
        /// that run by value although they are listed in other groups.
        /// </summary>
        Map_Finish = 8833,
        Map_Upload = 8834,
        Map_Abort = 8835,
        Map_StartDownloading = 8836,
        Map_Download = 8837,
        Map_ReadyDownload = 8838,

        Delete_ObjectFromMap = 8839,

        Delete_BeaconMap = 8848,

        // beacon events
        BeaconChanged = 8822,
        Get_AllBeaconMaps = 8823,
        BeaconState = 8829,
        BeaconMapChanged = 8840,
        ObjectLocationChanged = 8841,

        //Beacon Alarms
        BeaconAlarmsChanged = 8830,
        Get_BeaconAlarms = 8831,

        // Message Template
        MessageTemplate_Upload = 8849,
        /// <summary>
        /// 8850 = 0x2292. The message template codes 8849 to 8852 follow Delete_BeaconMap 8848 =
        /// 0x2290.
        /// </summary>
        DeleteMessageTemplate = 8850,
        GetAllMessageTemplates = 8851,
        MessageTemplateChanged = 8852,

        /// <summary>
        /// 8960 = 0x2300 starts a new run. TestRecorderChannels takes 8961.
        /// </summary>
        UartData               = 8960,
        TestRecorderChannels = 8961,

        // Event management
        // Request Event Management to broadcast console message
        // serv -> em
        SendMessage = 8977,

        /// <summary>
        /// 8978 = 0x2312. SendMessage 8977 = 0x2311 comes just before it, and job ticketing
        /// continues at AddUpdate_JobTicket 8981 = 0x2315, so no member here uses 8980.
        /// </summary>
        EventManagementPrivateCallRequest  = 8978,
        EventManagementPrivateCallAccepted = 8979,

        //JobTicketing
        AddUpdate_JobTicket = 8981,
        Delete_JobTicket = 8982,
        Get_AllJobTickets = 8983,
        AssignJobTicket = 8984,
        CancelJobTicket = 8985,

        AddUpdate_JobDescriptor = 8992,
        Delete_JobDescriptor = 8993,
        Get_AllJobDescriptors = 8994,

        Get_JobTicketingVisualInfo = 8995,

        ChangeJobTicketStatus = 8996,
        AddUpdateCustomJobTicketField = 8997,
        DeleteCustomJobTicketField	 = 8998,

        QueryJobTicketInfoFromRadio          = 8999,
        TestFirebirdConnection = 9000,
        ImportBeaconFirebird = 9001,

        // Swift commands
        SwiftGetSetCommand = 9008,
        
        /// <summary>
        /// 9009 = 0x2331. Swift codes run from SwiftGetSetCommand 9008 = 0x2330 to
        /// SendSwiftUserEvent 9019 = 0x233B, and TestZebraPrinter 9024 = 0x2340 starts the next
        /// run.
        /// </summary>
        GetSwiftConfigurations = 9009,
        AddUpdateSwiftConfiguration = 9010,
        DeleteSwiftConfiguration = 9011,

        GetSwiftLicenseLimit = 9012,
        SetSwiftLicense = 9013,
        RequestRadioSwiftConfiguration = 9014,
        GetSwiftLicense = 9015,
        
        GetSwiftEventProfiles = 9016,
        AddUpdateSwiftEventProfile = 9017,
        DeleteSwiftEventProfile = 9018,
        SendSwiftUserEvent = 9019,
        TestZebraPrinter = 9024,

        SendRawDataToRadio = 9025,
        DiskInformation	= 9026,

        // Route Management
        AddUpdate_Route = 9029,
        Delete_Route = 9030,
        Get_AllRoutes = 9031,
        Start_Route = 9032,
        Stop_Route = 9033,
        SetRoutePointState = 9034,
        SetRoutePointNote = 9035,
        SetRouteState = 9036,
        GetRoutesByFilter = 9037,

        // Events:
        Event_SwiftCountChanged = 9040,
        /// <summary>
        /// 9041 = 0x2351, in the event run that starts at Event_SwiftCountChanged 9040 = 0x2350.
        /// The run skips 9051 to 9055, 9061, 9062, 9066 and 9067, so a free value is not always the
        /// last one plus one.
        /// </summary>
        Event_LANRINIXLockChanged = 9041,
        Event_RouteChanged = 9042,
        Event_SipConfigChanged = 9043,
        Event_InitTransmitResult = 9044,
        Event_CustomMapObjectsChanged = 9045,
        Event_SerialPortChanged = 9046,
        Event_SipPhoneUserChanged = 9047,
        Event_ServerInfo = 9048,
        Event_GpsProfilesChanged = 9049,
        Event_RttConfigChanged = 9050,
        Event_LicenseExpiration = 9056,
        Event_NotifyDispatcher = 9057,
        Event_ManageChannel = 9058,
        Event_TlmProfilesChanged = 9059,
        Event_SosCallBoxChanged = 9060,
        Event_TagCollectionChanged = 9063,
        Event_AdminUserGroupsChanged = 9064,
        Event_TagSupervisorCollectionChanged = 9065,
        Event_SwiftEventProfilesChanged = 9068,
        Event_UnregisteredTagCollectionChanged = 9069,
        Event_RfReaderCollectionChanged = 9070,
        Event_IOStateChanged = 9071,        
        Event_CustomJobTicketFieldChanged = 9072,

        //Map Location
        GetCoordinates = 9073,
        GetAddress = 9074,

        //LANRINIXLockers
        GetAllLANRINIXLockerDescription = 9077,
        UnlockLANRINIX = 9078,

        GetCustomMapObjectsIconSet = 9088,
        AddOrUpdate_CustomMapObject = 9089,
        Delete_CustomMapObject = 9090,

        AddRadioUsersRange = 9091,
        AddBeaconsRange = 9092,
        AddDevicesRange = 9093,


        Get_AllProfiles = 9094,
        AddOrUpdate_Profile = 9095,
        Delete_Profile = 9096,
        Event_ProfileChanged = 9097,

        Get_AllEmailConfig = 9104,
        
        Get_AllSmsProfiles = 9105,
        AddOrUpdate_SmsProfile = 9106,
        Delete_SmsProfile = 9107,
        Event_SmsProfileChanged = 9108,

        Get_AllSmsConfig = 9109,

        Get_AllJobTicketsChangeStatus = 9110,
        Get_AllCustomJobTicketFields = 9111,

        //RadioAccess
        GetSerialPorts = 9216,
        /// <summary>
        /// 9217 = 0x2401. GetSerialPorts is 9216 = 0x2400. GetModbusConnections in the alias region
        /// takes 9218, the value between this one and LockUnlockByRadioId 9232.
        /// </summary>
        GetExternalConnections = 9217,
        LockUnlockByRadioId = 9232,

        EmergencyCancel = 9233,
        GetRssiData = 9249,
        GetServerLog = 9250,
        ImportObjects = 9253,
        ExportObjects = 9254,

        Get_GpsProfiles = 9264,
        AddUpdate_GpsProfile = 9265,
        Delete_GpsProfile = 9266,

        Get_SosCallBox = 9280,
        SosCallBox_ConfirmSos = 9281,
        SosCallBox_ResetAlarm = 9282,
        SosCallBox_RequestInfo = 9283,
        SosCallBox_GetLog = 9284,
        SosCallBox_ManageConf = 9285,

        //Tags
        Get_AllTags = 9296,
        AddOrUpdate_Tag = 9297,
        Delete_Tag = 9298,

        Get_AllTagSupervisors = 9299,
        AddOrUpdate_TagSupervisor = 9300,
        Delete_TagSupervisor = 9301,

        AddOrUpdate_RfReader = 9302,
        Delete_UnregisteredTag = 9303,
        Delete_AllUnregisteredTags = 9304,
        Get_AllUnregisteredTags = 9305,

        /// <summary>
        /// 9313 = 0x2461. ResetLoneWorkerDispatcher in the alias region takes the next value, 9314.
        /// </summary>
        LoneWorkerDispatcherAlarm = 9313,
        Get_AllRfReaders = 9328,
        Delete_RfReader = 9329,
        AddTagDetectingTask = 9330,

        /// <summary>
        /// 9472 = 0x2500 starts an event run that goes on, apart from the gap-free SCADA entries,
        /// up to Event_TranscriptChanged 9483 = 0x250B.
        /// </summary>
        Event_SipPhoneContactChanged = 9472,
        Event_SipProfileChanged = 9473,
        Event_SipPhoneRedirectChanged = 9474,
        Event_JobTicketTemplateChanged = 9475,
        Event_ServerTaskChanged = 9476,

        // SCADA
        // Command of ScadaDevice
        Event_ScadaTagValuesChanged = 9477,
        Event_ScadaDeviceStateChanged = 9478,

        Event_CustomTagStateChanged = 9479,

        Event_ServerFileChanged = 9480,

        Event_LicenseChanged = 9481,

        Event_ServerParamChanged = 9482,

        Event_TranscriptChanged = 9483,

        //PLC Config
        PLCConfig_Command = 9504,
        Event_PLCConfigChanged = 9505,
        Event_GetScadaTags = 9506,
        GetScadaTags = 9507,
        AddOrUpdate_ScadaQuery = 9508,
        GetScadaQueries = 9509,
        Delete_ScadaQuery = 9510,
        ModbusConfigsChanged = 9511,
        SendCommandScadaDevice = 9512,

        // Custom Tag
        AddOrUpdate_CustomTag = 9513,
        /// <summary>
        /// AddOrUpdate_CustomTag is 9513 = 0x2529, and this value jumps to 9520 = 0x2530, so 0x252A
        /// to 0x252F have no name. ModbusConfig_Command 9522 follows.
        /// </summary>
        GetCustomTags = 9520,
        CheckCustomTag = 9521,

        // Custom Modbus Devices
        ModbusConfig_Command = 9522,
        Event_ModbusConfigChanged = 9523,
        GetCustomScadaTags = 9526,
        GetRequestedScadaTags = 9527,

        GetSystemScadaTags		 = 9528,
        Event_SystemScadaTagChanged = 9529,

        //Virtual Modbus Devices
        Event_VirtualModbusDeviceChanged = 9536,
        Change_VirtualModbusDevice	= 9537,

        //Ip Camera Commands
        IpCamera_Command = 9542,
        Event_OpenCamera = 9544,

        Event_RadioStatusProfilesChanged = 9552,
        Admin_CreateRadioStatusProfile = 9553,
        Admin_DeleteRadioStatusProfile = 9554,
        Admin_UpdateRadioStatusProfile = 9555,
        Admin_QueryRadioStatusConfig = 9556,
        SendRadioStatus = 9557,

        //Job Ticket Template
        Get_JobTicketTemplates = 9568,
        AddUpdate_JobTicketTemplate = 9569,
        Delete_JobTicketTemplate = 9570,
        SetDefault_JobTicketTemplate = 9571,
        GetRadioJobTicketTemplates = 9572,

        ExecuteTaskAction		 = 9584,

        //Mobile Client
        Event_MobileClientProfilesChanged = 9600,
        Admin_CreateMobileClientProfile = 9601,
        Admin_DeleteMobileClientProfile = 9602,
        Admin_UpdateMobileClientProfile = 9603,
        Admin_QueryMobileClientConfig = 9604,

        // TriggerProfile Commands:
        Trigger_Command = 9616,
        Event_TriggerChanged = 9617,

        //CustomField 
        CustomField_Command = 9622,
        Event_CustomFieldChanged = 9623,

        CustomFieldValue_Command = 9626,
        Event_CustomFieldValueChanged = 9627,

        UpdateCustomFieldValues = 9628,
        RenameObject = 9629,

        /// <summary>
        /// 9664 = 0x25C0. These codes, up to HandleEscalationAlarm 9670, come before the TMS
        /// profile codes 9632 to 9636 in the source although their values are higher.
        /// </summary>
        Get_CustomReportLogo = 9664,
        Event_ShowImage = 9665,

        //Database ResourceModel
        DatabaseResource_Command = 9666,

        ServerTimeZone = 9667,

        //EscalationAlarm
        EscalationAlarm_Command = 9668,
        ResetEscalationAlarm = 9669,
        HandleEscalationAlarm = 9670,

        //TMS Profile
        Event_TmsProfilesChanged = 9632,
        Admin_CreateTextMessageProfile = 9633,
        Admin_DeleteTextMessageProfile = 9634,
        Admin_UpdateTextMessageProfile = 9635,
        Admin_QueryTextMessageProfiles = 9636,

        //Device Active Lists
        Event_DeviceActiveListsChanged = 9648,
        Get_AllDeviceActiveLists = 9649,
        Create_DeviceActiveList = 9650,
        Delete_DeviceActiveList = 9651,

        //Public Announcement
        PublicAnnouncementSystemConfigs_Command = 9680,
        Event_PublicAnnouncementChanged = 9681,
        PublicAnnouncementZones_Command = 9682,
        Event_PublicAnnouncementZoneChanged = 9683,
        PublicAnnouncementCommand = 9684,
        Event_PublicAnnouncementCommandChanged = 1493,

        Teltonika_Command = 9696,
        TeltonikaSlave_Command = 9697,

        /// <summary>
        /// Chat requests 9698 to 9709 and Chat events 9710 to 9720 form one run. Each event name
        /// after Event_Chat_Empty mirrors a request name but has its own value: ChatGetToken is
        /// 9698 and Event_Chat_GetToken is 9712. The alias-region ChatGetTokenRequest 0x283B is a
        /// third value.
        /// </summary>
        ChatGetToken = 9698,
        ChatGet = 9699,
        ChatGetUsers = 9700,
        ChatGetLinks = 9701,
        ChatGetMessages = 9702,
        ChatGetMessagesByIDs = 9703,
        ChatGetStatus = 9704,
        ChatSendMessage = 9705,
        ChatSetParameters = 9706,
        ChatSendMessageStatus = 9707,
        ChatEnqueueUploadAttachment = 9708,
        ChatSetChatMessageAttachmentState = 9709,

        Event_Chat_ChangeSet = 9710,
        Event_Chat_Empty = 9711,
        Event_Chat_GetToken = 9712,
        Event_Chat_Get = 9713,
        Event_Chat_GetUsers = 9714,
        Event_Chat_GetLinks = 9715,
        Event_Chat_GetMessages = 9716,
        Event_Chat_GetMessagesByIDs = 9717,
        Event_Chat_GetStatus = 9718,
        Event_Chat_SendMessage = 9719,
        Event_Chat_SendMessageStatus = 9720,

        /// <summary>
        /// 17920 = 0x4600 is in the Voice queue, and Event_CallMerged takes 17921. The alias-region
        /// MANAGE_VIDEO_STREAM_COMMAND 0x292A and ManageVideoStreamRequest 0x292F are Slow-queue
        /// values, so they do not equal this member.
        /// </summary>
        Video_ManageStream = 17920,
        Event_CallMerged = 17921,

        /// <summary>
        /// 9730 = 0x2602 follows the chat events. Event_ServerParamsChanged and Event_LogonChanged
        /// take 9744 and 9745 = 0x2610 and 0x2611.
        /// </summary>
        GetLinkedVideoFiles = 9730,
        TranscriptCalls = 9731,

        //Server Params
        Event_ServerParamsChanged = 9744,
        Event_LogonChanged = 9745,

        // Service Provider:
        SpRequest = 16777472,
        /// <summary>
        /// SpRequest 16777472 = 0x01000100 combines the SourcePoint protocol and the request-group
        /// bit with no id. SpReply is 0x01000200 and SpEvent is 0x01000400. Masking any service
        /// provider code with 0x0F000700 leaves its group head: SpRequestAuthorize 0x01001101 gives
        /// 0x01000100.
        /// </summary>
        SpReply = 16777728,
        SpEvent = 16778240,

        // General
        SpRequestAuthorize = 16781569,
        /// <summary>
        /// 16781570 = 0x01001102: Fast queue, request group, id 0x02. The request ids in this
        /// protocol run in blocks. These general ones go from 0x01 to 0x10, abonent starts at 0x11,
        /// voice at 0x20, radio at 0x31, signaling at 0x41, text messages at 0x51, location at
        /// 0x61, telemetry at 0x71, user data at 0x81, Swift V1 and V2 at 0x91 and 0xA1, and job
        /// tickets at 0xB1.
        /// </summary>
        SpRequestGetState = 16781570,
        SpRequestGetServices = 16781571,
        SpRequestGetAbonentService = 16781572,
        SpRequestReset = 16781573,
        SpRequestTaskExists = 16781574,
        SpRequestEnableEvents = 16781576,
        SpRequestOpenVoice = 16781577,
        SpRequestCloseVoice = 16781578,
        SpRequestConfirm = 16781579,
        SpRequestCancelTask = 16781580,
        SpRequestForwardData = 16781581,
        SpRequestConnectServer = 16781582,
        SpRequestDisconnectServer = 16781583,
        SpRequestGetServiceRegistrations = 16781584,
        /// <summary>
        /// 16785921 = 0x01002201. Reply ids have their own numbering and do not follow the request
        /// id: SpReplyAuthorize 16785925 = 0x01002205 has id 0x05, while SpRequestAuthorize has
        /// 0x01. Replies also vary in queue: SpReplyGetAbonentService 16781830 = 0x01001206 is
        /// Fast.
        /// </summary>
        SpReplySuccess = 16785921,
        SpReplyError = 16785922,
        SpReplyGetState = 16785923,
        SpReplyGetServices = 16785924,
        SpReplyAuthorize = 16785925,
        SpReplyGetAbonentService = 16781830,
        SpReplyTaskQueued = 16785927,
        SpReplyOpenVoice = 16781833,
        SpReplyYesNo = 16785930,
        SpReplyGetServiceRegistrations = 16781840,
        /// <summary>
        /// 16786433 = 0x01002401 is a Slow event with id 0x01. Event ids start again at 0x01, and
        /// the queue changes from one event to the next: SpEventConfirm 16782339 = 0x01001403 is a
        /// Fast event.
        /// </summary>
        SpEventStateChanged = 16786433,
        SpEventTaskFinished = 16786434,
        SpEventConfirm = 16782339,
        SpEventForwardData = 16782340,
        SpEventMonitor = 16782341,
        SpEventTaskProgress = 16782342,
        SpEventSystemEvent = 16782343,
        SpEventServicesChanged = 16786440,

        //Fan commands
        StartFan = 9840,
        StopFan = 9841,

        // Abonent
        SpRequestRegistrationCheck = 16785681,
        /// <summary>
        /// 16781586 = 0x01001112 is Fast, while SpRequestRegistrationCheck 16785681 = 0x01002111
        /// just above it is Slow. Within one id block the queue bits still differ from member to
        /// member.
        /// </summary>
        SpRequestRegistrationPing = 16781586,
        SpRequestChangeLockState = 16785683,
        SpRequestSetRefreshInterval = 16785684,
        SpRequestRegistrationUpdate = 16785685,
        SpRequestRegistrationBindToGroup = 16785686,
        SpRequestRegistrationUnbindFromGroup = 16785687,
        SpRequestConfigureSet = 16785688,
        SpRequestConfigureGet = 16785689,
        SpRequestGetAbonentRoute = 16785690,
        SpReplyGetAbonentRoute = 16785937,
        SpEventRegistrationChanged = 16786449,
        SpEventBeaconChanged = 16786450,

        // Voice
        SpRequestVoiceChangeAbonent = 16793888,
        /// <summary>
        /// 16793889 = 0x01004121 is in the Voice queue. SpRequestVoiceOpenMonitoring 16781605 =
        /// 0x01001125 in the same block is Fast, so value &amp; QueueFlag, not the block, decides
        /// the queue.
        /// </summary>
        SpRequestVoiceOpenSession = 16793889,
        SpRequestVoiceCloseSession = 16793890,
        SpRequestVoiceBeginTransmit = 16793891,
        SpRequestVoiceEndTransmit = 16793892,
        SpRequestVoiceOpenMonitoring = 16781605,
        SpRequestVoiceTerminateTransmit = 16793894,
        SpRequestVoiceSendSignal = 16781607,
        SpRequestVoiceSetVolume = 16793896,
        SpRequestVoiceGetVolume = 16781609,
        SpRequestVoiceStartScan = 16781610,
        SpRequestVoiceStopScan = 16781611,
        SpRequestVoiceCloseMonitoring = 16781612,
        SpRequestVoiceSendExtendedFunction = 16781613,
        SpRequestVoiceStartPlayback = 16793902,
        SpRequestVoiceStopPlayback = 16793903,
        SpReplyVoiceOpenSession = 16794145,
        SpReplyVoiceGetVolume = 16781858,
        SpEventVoiceSessionChanged = 16794657,
        SpEventVoiceSignalReceived = 16794658,
        SpEventVoiceForwardFunctionRequest = 16782371,

        // Radio
        SpRequestRadioGetMode = 16781617,
        /// <summary>
        /// 16781618 = 0x01001132. The radio requests start at 16781617 = 0x01001131, while
        /// SpRequestRadioQueryChannelZone 16785716 = 0x01002134 is Slow.
        /// </summary>
        SpRequestRadioSetChannelZone = 16781618,
        SpRequestRadioUpdateConfig = 16781619,
        SpRequestRadioQueryChannelZone = 16785716,
        SpRequestRadioUpdateIOConfig = 16781621,
        SpRequestSendIOCommand = 16781622,
        SpReplyRadioGetMode = 16785969,
        SpReplyRadioSetChannelZone = 16785970,
        SpReplyRadioQueryChannelZone = 16785972,
        SpEventRadioModeChanged = 16786481,
        SpEventIOConfigChanged = 16786482,
        SpEventIOStateChanged = 16786483,

        // Signaling
        SpRequestSignalingCallAlert = 16785729,
        /// <summary>
        /// 16785730 = 0x01002142. The signaling events mix queues:
        /// SpEventSignalingCallAlertReceived 16786497 = 0x01002441 is Slow, and
        /// SpEventSignalingEmergencyReceived 16782402 = 0x01001442 is Fast.
        /// </summary>
        SpRequestSignalingKillRadio = 16785730,
        SpRequestSignalingAnnounceStatus = 16785731,
        SpRequestSignalingEmergency = 16785732,
        SpEventSignalingCallAlertReceived = 16786497,
        SpEventSignalingEmergencyReceived = 16782402,
        SpEventSignalingEventReceived = 16782403,
        SpEventSignalingStatusAnnouncementReceived = 16782404,

        // Text messages
        SpRequestTextMessagesSendMessage = 16785745,
        SpRequestTextMessagesRegisterAbonent = 16785746,
        SpEventTextMessagesMessageReceived = 16786513,

        // Location
        SpRequestLocationStartTrigger = 16785761,
        SpRequestLocationStopTrigger = 16785762,
        SpRequestLocationQuery = 16785763,
        SpRequestLocationQueryHistory = 16785764,
        SpReplyLocationQuery = 16786017,
        SpEventLocationChanged = 16786529,
        SpEventLocationTriggerChanged = 16786530,

        // Telemetry
        SpRequestTelemetryRefreshGauges = 16785777,
        SpRequestTelemetryQueryGauges = 16785778,
        SpRequestTelemetrySetGauge = 16785779,
        SpRequestTelemetrySetUart = 16785780,
        SpReplyTelemetryQueryGauges = 16786033,
        SpEventTelemetryRefreshGauges = 16786545,
        SpEventTelemetryChangeGauge = 16786546,

        // UserData
        SpRequestUserDataSend = 16785793,
        SpEventUserDataReceived = 16786561,
        // Telemetry v3
        SpRequestSwiftV1LocationAndTelemetry = 16785809,
        SpRequestSwiftV1History = 16785810,
        SpRequestSwiftV1Config = 16785811,
        SpEventSwiftV1PacketReceived = 16786577,
        SpEventSwiftV1HistoryItemReceived = 16786578,
        SpRequestSwiftV2LocationAndTelemetry = 16785825,
        SpRequestSwiftV2History = 16785826,
        SpRequestSwiftV2Config = 16785827,
        /// <summary>
        /// 16785828 = 0x010021A4. It is named V1 but its id 0xA4 lies in the V2 run that starts at
        /// SpRequestSwiftV2LocationAndTelemetry 0x010021A1, while the other V1 requests use 0x91 to
        /// 0x93.
        /// </summary>
        SpRequestSwiftV1SetOutputPins = 16785828,
        SpRequestSwiftV2SetOutputPins = 16785829,
        SpRequestSwiftV2SendTextMessage = 16785830,
        SpEventSwiftV2PacketReceived = 16786593,
        SpEventSwiftV2HistoryItemReceived = 16786594,
        // Job Ticketing
        SpRequestJobTicketsSendAssign = 16785841,
        /// <summary>
        /// 16785842 = 0x010021B2, in the job ticket requests that start at 0x010021B1. The job
        /// ticket events take 0x010024B1 to 0x010024B3.
        /// </summary>
        SpRequestJobTicketsSendModify = 16785842,
        SpRequestJobTicketsSendCancel = 16785843,
        SpRequestJobTicketsSendQuery = 16785844,
        SpEventJobTicketsCreateReceived = 16786609,
        SpEventJobTicketsModifyReceived = 16786610,
        SpEventJobTicketsDeleteReceived = 16786611,

        #region Message Server Specific

        /// <summary>
        /// 33562625 = 0x02002001: MonitoringServer protocol 0x02, Slow queue and id 0x001, with no
        /// group bit set. The codes that follow count up from here, for example MsBackupDatabase
        /// 33562631 = 0x02002007.
        /// </summary>
        MsGetConfig = 33562625,
        MsReadyForEvents = 33562626,
        MsLockConfig = 33562627,
        MsUnLockConfig = 33562628,
        MsGetDatabaseInfo = 33562630,
        MsBackupDatabase = 33562631,
        MsApplyConfig = 33562632,
        MsGetSetConfiguration = 33562640,
        MsReportGPSDataRequest = 33562641,
        MsReportFrequencyUsageReguest = 33562642,
        MsAnalyticsFrequencyUsageRequest = 33562643,

        MsServerStatusEvent = 33562881,
        MsEventSystemPeersChanged = 33562883,
        MsEventSystemMessageBunch = 33562884,

        MsReportQueuedRequest = 33562897,
        MsReportActivitiesByGroupReporting = 33562899,
        MsCheckCanApplyConfig = 33562901,

        MsEventRdacRssiMessage = 33562903,
        RequestRdacCommand = 33562905,

        RequestSwiftResetCommand = 33562912,

        MsReportCallInterruptionsRequest = 33562919,

        MsRegisterSlotAudioClient = 33562928,
        MsUnregisterSlotAudioClient = 33562929,

        MsReportDegradationRssiRequest = 33562933,
        MsGetLicenseInfoSync = 33562931,
        MsReportRCMMessagesReport = 33562934,

        MsEventMototrboStationProxyChanged = 33562947,
        MsEventMototrboStationChanged = 33562948,

        MonitoringMapElementRequest = 33562949,

        MsAnalyticsActivitiesByRadioDurationRequest = 33562950,
        MsAnalyticsRSSILevelsMapRequest = 33562951,
        MsAnalyticsRssiLevelsGpsOnlyRequest = 33562952,
        MsDumpMessageRequest = 33562953,
        MsReportTextMessagesRequest = 33562962,
        MsReportActivitiesOverTimeRequest = 33562963,
        MsAnalyticsDataOverviewRequest = 33562964,
        MsAnalyticsActivitiesByGroupRequest = 33562965,
        MsReportActivitiesByRadioRequest = 33562966,
        MsAnalyticsActivitiesByRadioQuantityRequest = 33562967,
        MsAnalyticsRssiLevelsAllDataRequest = 33562969,

        MsEventMototrboStationMessage = 33562979,

        MsReportAllChannelsBusyRequest = 33562980,
        MsReportAllChannelsBusyPartyRequest = 33562981,
        MsReportNotificationRequest = 33562982,
        MsAnalyticsChannelsUsageRequest = 33562983,
        MsAnalyticsAllChannelsBusyRequest = 33562984,
        MsReportStatusEventRequest = 33562985,

        MsRestDataRequest2 = 33562996,

        MsAnalyticsConcurrencyReportRequest = 33562998,
        MsAnalyticsSystemOverviewRequest = 33562999,

        MsDevicesRequest = 33563000,
        MsEngineeringViewRequest  = 33563001,
        MsUpdateLocationRequest = 33562900,

        IncedentRecordsRequest = 33563008,
        IncedentIMRequest = 33563009,
        IncedentIMChanged = 33563010,
        IncedentIMAdded = 33563011,
        IncedentEditRequest = 33563012,

        DetectedRulesRequest = 33563013,
        DetectedRuleAddOrUpdateRequest = 33563014,
        DetectedRuleChanged = 33563015,

        SLAEditRequest = 33563016,
        SLALoadRequest = 33563017,

        EmailGroupEditRequest = 33563024,
        EmailGroupLoadRequest = 33563025,

        PresetEditRequest = 33563026,
        PresetLoadRequest = 33563027,
        SendTestNotificationRequest = 33563028,

        EmailSettingsEditRequest = 33563029,
        EmailSettingsLoadRequest = 33563030,

        ConsoleNotificationAdded = 33563031,

        NotificationRecordEditRequest = 33563032,
        SendTestMessageRequest = 33563033,

        /// <summary>
        /// 33563136 = 0x02002200 follows SendTestMessageRequest 33563033 = 0x02002199. The id jumps
        /// from 0x199 to 0x200 as a decimal count would, and no member uses 0x0200219A to
        /// 0x020021FF.
        /// </summary>
        CheckNewEmailsRequest = 33563136,
        LogInOAuthRequest = 33563137,

        IncedentArchiveRequest = 33563138,
        MsReportIncidentsRequest = 33563139,

        MaintenanceModeChangedRequest = 33563140,
        ReportRSSINoise = 33563141,
        ReportACPowerStability = 33563142,

        TestConnection = 33563143,

        //Dashboard
        MsGetDashboardSystemInfo = 33563144,
        MsLoadHealthAliases = 33563145,
        MsImportAliases = 33563146,

        /// <summary>
        /// 33563152 = 0x02002210 follows MsImportAliases 0x0200220A, so 0x220B to 0x220F are
        /// skipped here.
        /// </summary>
        MsSubscribeDashboard = 33563152,
        MsDashboardSlice = 33563153,

        MsSubscribeDashboardLiveData = 33563154,
        MsDashboardLiveData = 33563155,

        MsLoadPnRangeSet = 33563156,
        MsLoadRssiRangeSet = 33563157,
        MsSetPnRangeSet = 33563158,
        MsSetRssiRangeSet = 33563159,

        MsPnRangeSetChanged = 33563160,
        MsRssiRangeSetChanged = 33563161,

        RadioTagsChanged = 33563168,
        /// <summary>
        /// Tags, Aliases(Radio, Group.Talk Group, Dispatcher)
        /// </summary>
        MsLoadRadioTags = 33563162,
        /// <summary>
        /// Aliases(Radio, Group.Talk Group, Dispatcher)
        /// </summary>
        MsLoadRadioAliases = 33563163,
        /// <summary>
        /// Aliases(Group.Talk Group, Dispatcher)
        /// </summary>
        MsLoadGroupAliases = 33563164,
        /// <summary>
        /// Tags, Aliases(Radio, Group.Talk Group, Dispatcher)
        /// </summary>
        MsUpdateRadioTags = 33563165,
        /// <summary>
        /// Aliases(Radio, Group.Talk Group, Dispatcher)
        /// </summary>
        MsUpdateRadioAliases = 33563166,
        /// <summary>
        /// Aliases(Group.Talk Group, Dispatcher)
        /// </summary>
        MsUpdateGroupAliases = 33563167,
        /// <summary>
        /// Tags, Aliases(Radio, Group.Talk Group, Dispatcher)
        /// </summary>
        MsLoadPeersSysGeneric = 33563168,

        SoundAdded = 33563169,

        MsGetAdvDashSettings = 33563169,
        MsSetAdvDashSettings = 33563170,
        MsAdvDashSettingsChanged = 33563171,

        PasswordRequirementsEditRequest = 33563172,
        PasswordRequirementsLoadRequest = 33563173,

        PermissionLoadRequest = 33563174,

        AllSystemsLoadRequest = 33563175,

        MsGetMcpSettings  = 33563176,
        MsSetMcpSettings  = 33563177,
        #endregion Message Server Specific

        #region Message Server Requests
        /// <summary>
        /// 33555712 = 0x02000500 carries no queue bits, so value &amp; QueueFlag is 0. The repeater
        /// events below start at 0x02000600.
        /// </summary>
        MsEventRadioDown = 33555712,
        MsEventRadioActive = 33555713,
        MsEventRadioMonitorFailed = 33555714,
        MsEventRadioMonitorStarted = 33555715,

        MsEventRepeaterDisconnected = 33555968,
        MsEventRepeaterConnected = 33555969,
        MsEventChannelNoChanged = 33555970,
        MsEventOperationStateChanged = 33555971,
        MsEventTransmitPwrLvlChanged = 33555972,
        MsEventRepeaterTrafficOverflow = 33555973,
        MsEventSystemBlackout = 33555974,

        MsEventMototrboStationProxyChangedNotification = 33555975,
        MsEventEnterpriseStateChanged = 33556054,
        MsEventEnterpriseServiceStateChanged = 33556055,

        /// <summary>
        /// 33557504 = 0x02000C00. The low byte steps from 0x00 to 0x09 and then jumps to 0x10
        /// (MsEvent_PA_Revision_Failure 33557520 = 0x02000C10), and it does so at every ten up to
        /// 0x73. The hex digits A to F never appear in this block, so adding one to the last value
        /// does not always give the next value of this scheme.
        /// </summary>
        MsEvent_RxAlarm = 33557504,
        MsEvent_Receiver_EEPROM_Corruption_Type_1 = 33557505,
        MsEvent_Receiver_EEPROM_Corruption_Type_2 = 33557506,
        MsEvent_Receiver_EEPROM_Corruption_Type_3 = 33557507,
        MsEvent_RX_Revision_Failure = 33557508,
        MsEvent_TxAlarm = 33557509,
        MsEvent_FanAlarm = 33557510,
        MsEvent_PA_EEPROM_Corruption_Type_1 = 33557511,
        MsEvent_PA_EEPROM_Corruption_Type_2 = 33557512,
        MsEvent_PA_EEPROM_Corruption_Type_3 = 33557513,
        MsEvent_PA_Revision_Failure = 33557520,
        MsEvent_Exciter_EEPROM_Corruption_Type_1 = 33557521,
        MsEvent_Exciter_EEPROM_Corruption_Type_2 = 33557522,
        MsEvent_Exciter_EEPROM_Corruption_Type_3 = 33557523,
        MsEvent_TX_Revision_Failure = 33557524,
        MsEvent_Transmitter_Power_Minor_Alarm_2db = 33557525,
        MsEvent_Transmitter_Power_Minor_Alarm_3db = 33557526,
        MsEvent_Transmitter_Power_Major_Alarm_3db = 33557527,
        MsEvent_PA_Gain_Alarm = 33557528,
        MsEvent_Exciter_Final_Amp_Alarm = 33557529,
        MsEvent_Exciter_Driver_Amp_Alarm = 33557536,
        MsEvent_RF_Power_Control_Alarm = 33557537,
        MsEvent_Reference_Incompatibility = 33557538,
        MsEvent_Interoperability_Between_Exciter_and_PA = 33557539,
        MsEvent_AC_Power_Alarm = 33557540,
        MsEvent_PA_Voltage_Minor_Alarm = 33557541,
        MsEvent_PA_Voltage_Major_Alarm = 33557542,
        MsEvent_PA_Voltage_Alarm_High = 33557543,
        MsEvent_Volt_8_Supply_Alarm = 33557544,
        MsEvent_Volt_10_Supply_Alarm = 33557545,
        MsEvent_Incorrect_Carrier_Frequency = 33557552,
        MsEvent_Incorrect_Codeplug_for_MTR2000_PA = 33557553,
        MsEvent_Temp_Alarm = 33557554,
        MsEvent_VSWR_Minor_Alarm = 33557555,
        MsEvent_VSWR_Major_Alarm = 33557556,

        MsEvent_Ext_Circulator_Temp = 33557557,
        MsEvent_External_ref_clock = 33557558,
        MsEvent_Circ_temperature = 33557559,
        MsEvent_V_OMNI_for_PA = 33557560,
        MsEvent_RAS_Failure = 33557561,
        MsEvent_External_ref_clock_internal_fallback_Unlock = 33557568,
        MsEvent_Modem_Voltage_Failure = 33557569,
        MsEvent_Modem_Module_ID_Failure = 33557570,
        MsEvent_Receiver_Signal_Strength_Indication_Too_Low = 33557571,
        MsEvent_PA_Final_Over_Current = 33557572,
        MsEvent_PA_Module_ID_Failure = 33557573,
        MsEvent_PA_Communication_Failure = 33557574,
        MsEvent_PA_Program_Failure = 33557575,
        MsEvent_PA_Final_Over_Temperature = 33557576,
        MsEvent_Power_Amplifier_Over_Voltage = 33557577,
        MsEvent_Power_Supply_Over_Voltage = 33557584,
        MsEvent_Power_Supply_Over_Current = 33557585,
        MsEvent_Power_Supply_Fan_Failure = 33557586,
        MsEvent_Power_Supply_Module_ID_Failure = 33557587,
        MsEvent_Power_Supply_Over_Temperature = 33557588,
        MsEvent_Bad_Battery = 33557589,
        MsEvent_Low_Battery = 33557590,
        MsEvent_Battery_Disconnected = 33557591,
        MsEvent_Power_Supply_Communication_Failure = 33557592,
        MsEvent_Front_Panel_Board_Module_ID_Failure = 33557593,
        MsEvent_Modem_PA_Failure = 33557600,
        MsEvent_Modem_Fan_Failure = 33557601,
        MsEvent_Forced_Rest_Failure = 33557602,
        MsEvent_Illegal_Carrier = 33557603,
        MsEvent_Power_Supply_Program_Failure = 33557604,
        MsEvent_Wireline_Board_Module_ID_Failure = 33557605,
        MsEvent_Power_Supply_Hardware_Version_Incorrect = 33557606,
        MsEvent_Front_Panel_Board_Communication_Failure = 33557607,
        MsEvent_Front_Panel_Board_Program_Failure = 33557608,
        MsEvent_PA_Hardware_Version_Incorrect = 33557609,
        MsEvent_Front_Panel_Board_Hardware_Version_Incorrect = 33557616,
        MsEvent_Wireline_Board_Hardware_Version_Incorrect = 33557617,
        MsEvent_Chassis_Hardware_Version_Incorrect = 33557618,
        MsEvent_PSU_Incompatible_DC_Supply = 33557619,
        #endregion Message Server Requests

        /// <summary>
        /// 33564929 = 0x02002901. RSAPKeyRequest, RSAPKeyResponse and AESKey continue this run at
        /// 0x02002908 to 0x0200290A.
        /// </summary>
        MsLoginPKeyRequest = 33564929,
        MsLoginRequest = 33564930,
        MsLogoutRequest = 33564931,

        MsClientDeviceUdpate2Request = 33564932,

        MsUserDisconnectedDueToBan = 33564933,
        MsUserDisconnectedDueToAuthTimeout = 33564934,
        MsUserDisconnected = 33564935,

        RSAPKeyRequest = 33564936,
        RSAPKeyResponse = 33564937,
        AESKey = 33564938,

        MsClientDeviceUdpateRequest = 33564939,
        ClientAccountUpdateRequest = 33564940,

        /// <summary>
        /// 33562736 = 0x02002070 is lower than the login run above, although it is listed after it.
        /// The account requests continue at MsGetAccounts 33562752 = 0x02002080.
        /// </summary>
        MsBanRequest = 33562736,
        MsAccountDeleteRequest = 33562737,
        MsAccountEditRequest = 33562738,
        MsAccountAddRequest = 33562739,
        MsRemoveBanRequest = 33562740,
        MsGetAccounts = 33562752,
        MsGetAccountChangeLog = 33562753,
        MsGetUsers = 33562754,
        MsGetAccountsExtended = 33562755,
        RoleAddOrEditRequest = 33562756,
        ProfileAddOrEditRequest = 33562757,
        /// <summary>
        /// 33562768 = 0x02002090. The account and user events take 0x2090 to 0x2093, right after
        /// the account requests at 0x2070 to 0x2085.
        /// </summary>
        MsEventAccountsChanged = 33562768,
        MsEventUsersChanged = 33562769,
        MsEventAccountBanned = 33562770,
        MsEventUserChanged = 33562771,
        MsForgetAllDevices = 33562784,

        // Mobile
        MsMobileTEST = 33565081,


        /// <summary>
        /// MsRequest 0x02000100, MsReply 0x02000200 and MsEvent 0x02000400 are the MonitoringServer
        /// group heads. MsAuthServer 33556736 = 0x02000900 sets bit 0x800 together with the request
        /// bit 0x100.
        /// </summary>
        MsRequest = 33554688,
        MsReply = 33554944,
        MsEvent = 33555456,
        MsAuthServer = 33556736,


        // NT_:
        #region Network Ethernet Gateway
        //Logon Client to Gateway
        NT_LogonClient = 100671488,

        //Logout Client
        NT_LogoutClient = 100667393,
        /// <summary>
        /// 100671490 = 0x06002002. NT_LogonClient is 0x06002000: NexeTalkServer protocol, Slow
        /// queue and id 0x00. The NT_ ids go up by one through this region whatever the queue.
        /// NT_LogoutClient 100667393 = 0x06001001 is Fast with id 0x01, and this one is Slow with
        /// id 0x02.
        /// </summary>
        NT_ClientConnectionChanged = 100671490,

        //Client enters the ready state
        NT_ReadyForEvents = 100671491,

        //Client wants gateway to finish task
        NT_TaskCompleted = 100671492,

        //Request Server configuration
        NT_GetServerConfiguration = 100671493,

        //Update Server configuration 
        NT_SetServerConfiguration = 100671494,

        // audio channels
        NT_OpenAudioChannel = 100671495,
        NT_CloseAudioChannel = 100671496,

        // radio units
        NT_GetAllRadioUnits = 100671497,
        NT_AddNewRadioUnit = 100671498,
        NT_DeleteRadioUnit = 100671499,
        NT_UpdateRadioUnit = 100671500,

        // radio unit events
        NT_NewRadioUnitAdded = 100671501,
        NT_RadioUnitDeleted = 100671502,
        NT_RadioUnitOnline = 100671503,
        NT_RadioUnitOffline = 100671504,
        NT_PresenseInNetwork = 100671505,
        NT_RadioUnitUpdated = 100671506,
        NT_UnregisteredRadioAdded = 100671507,
        NT_UnregisteredGroupAdded = 67117076,

        // Get ethernet and audioChannels lists
        NT_GetNetworkInterfaces = 100671509,
        NT_GetAudioPlayers = 100671510,
        NT_GetAudioRecorders = 100671511,

        //AUXStatus commands
        NT_AUXStatusesDeleteRequest = 100671512,
        NT_AUXStatusReport = 100671513,

        // sGPS/AVL:
        NT_ResetGpsTrigger = 100671514,
        NT_GPSLocationReport = 100671515,
        NT_SetGPSLocationRequest = 100671516,

        // TMS messages
        NT_TextMessageReport = 100671517,
        NT_TextMessageRequest = 100671518,

        // EAS events
        NT_CallAlertRequest = 100667423,

        // Registration Notifys
        NT_RegistrationReport = 100671520,
        NT_GetRepaeters = 100671521,

        // Monitor
        NT_RemoteMonitorRequest = 100671522,

        // GPS presets
        NT_RequestLocation = 100671523,

        //Event history request
        NT_GetRecentMessagesRequest = 100671524,
        NT_ToggleRadioUnitBlockState = 100667429,

        //Master State
        NT_MasterStationStateChanged = 100667430,

        // Status Message
        NT_StatusBrushesRequest = 100671527,
        NT_StatusesRequest = 100671528,
        NT_RequestAUXStatusRequest = 100671529,
        NT_SendStatusToRadio = 100671530,

        //Regrouping
        NT_SendRemoteRegroupingRegToRadio = 100671531,
        NT_SendRemoteUngroupingToRadio = 100671532,

        // voice events
        NT_TransmitChangedReport = 100679725,
        NT_TransmitWrapperChangedReport = 100679726,
        NT_TransmitBegin = 100679727,
        NT_TransmitEnd = 100679728,
        NT_VoiceSessionBegun = 100671537,
        NT_GetVoicePorts = 100671538,

        NT_StartSipCall = 100671539,

        NT_RadioModeChangedReport = 100667444,
        NT_ChannelChangeRequest = 100667445,

        //NextGenLog
        NT_VoiceDataLogRequest = 100671542, // Client -> Server
        NT_VoiceDataLogReport = 100671543, // Server -> Client

        //Messages history request
        NT_GetAllMessagesReport = 100671544,

        //GPS Tab
        NT_StopGPSPooling = 100671545,
        NT_StartGPSPooling = 100671546,
        NT_StartGPSPoolingWithNewSettings = 100671547,

        // File send/receive:
        NT_BeginUploadFile = 100671548,
        NT_UploadFilePart = 100671549,
        NT_FinishUploadFile = 100671550,
        NT_ReadyForNextPart = 100671551,
        NT_BeginUploadFileResponse = 100671552,

        NT_RequestFile = 100671553, // Client -> Server
        NT_RequstUpdateConsole = 100671554,// Client -> Server

        //Time Sync
        NT_GetServerTimeOffset = 100671555,

        //Server Version
        NT_GetServerVersion = 100671556,

        NT_GetConsoleFileNames = 100671557,

        NT_SendMainEvent = 100671558,
        NT_RequestConsoleFile = 100671559,
        #endregion Network Client

        #region Network HyTracks Gateway
        //Logon Client to Gateway
        HT_LogonClient = 67117056,

        //Logout Client
        HT_LogoutClient = 67112961,
        /// <summary>
        /// 67117058 = 0x04002002. HT_LogonClient 67117056 = 0x04002000 has the same queue and id as
        /// NT_LogonClient 0x06002000, and only the value of value &amp; ProtocolFlag tells the two
        /// apart.
        /// </summary>
        HT_ClientConnectionChanged = 67117058,

        //HyTracks.Client enters the ready state
        HT_ReadyForEvents = 67117059,

        //HyTracks.Client wants gateway to finish task
        HT_TaskCompleted = 67117060,

        //Request Server configuration
        HT_GetServerConfiguration = 67117061,

        //Update Server configuration
        HT_SetServerConfiguration = 67117062,
        /// <summary>
        /// 67112967 = 0x04001007: Fast queue with id 0x07, between HT_SetServerConfiguration
        /// 0x04002006 and HT_OpenAudioChannel 0x04002009.
        /// </summary>
        HT_ServerConfigChanged = 67112967,
        HT_ServerPortsChanged = 67112968,

        // audio channels
        HT_OpenAudioChannel = 67117065,
        HT_CloseAudioChannel = 67117066,

        // radio units
        HT_GetAllRadioUnits = 67117072,
        HT_AddNewRadioUnit = 67117073,
        HT_DeleteRadioUnit = 67117074,
        HT_UpdateRadioUnit = 67117075,

        // database update
        HT_TestDbCommand = 67117076,
        HT_CreateDbCommand = 67117077,
        HT_UpdateDbCommand = 67117078,
        HT_GetSqlServers = 67117079,
        HT_GetDatabases = 67117080,
        HT_DataBaseChanged = 67117081,

        // radio group events
        HT_GetAllRadioGroups = 67117082,
        HT_AddNewRadioGroup = 67117083,
        HT_DeleteRadioGroup = 67117084,
        HT_UpdateRadioGroup = 67117085,

        // radio unit events
        HT_NewRadioUnitAdded = 67117088,
        HT_RadioUnitDeleted = 67117089,
        HT_RadioUnitOnline = 67117090,
        HT_RadioUnitOffline = 67117091,
        HT_PresenseInNetwork = 67117092,
        HT_RadioUnitUpdated = 67117093,
        HT_UnregisteredRadioAdded = 67117094,
        HT_UpgradeDbCommand = 67117095,

        // radio group events
        HT_NewRadioGroupAdded = 67117098,
        HT_RadioGroupUpdated = 67117099,
        HT_RadioGroupDeleted = 67117100,
        HT_UnregisteredGroupAdded = 67117101,

        // DNA API commands
        HT_GetMasterStations = 67117104,
        HT_SetMasterStation = 67117105,
        HT_TestMasterStation = 67117106,
        HT_MasterStationRemoved = 67117111,

        // Control Stations
        HT_GetNetworkInterfaces = 67117107,
        HT_GetAudioPlayers = 67117108,
        HT_GetAudioRecorders = 67117109,

        // sGPS/AVL:
        HT_ResetGpsTrigger = 67117120,
        HT_GPSLocationReport = 67117121,
        HT_SetGPSLocationRequest = 67117122,

        // TMS messages
        HT_TextMessageReport = 67117123,
        HT_TextMessageRequest = 67117124,

        // EAS events
        HT_CallAlertRequest = 67113029,

        // Registration Notifys
        HT_RegistrationReport = 67117126,

        // Monitor
        HT_RemoteMonitorRequest = 67117127,

        // Emergency
        HT_RadioEmergency = 67113032,

        // GPS presets
        HT_RequestLocation = 67117128,

        //Event history request
        HT_GetRecentMessagesRequest = 67117135,
        HT_ToggleRadioUnitBlockState = 67113033,

        //Master State
        HT_MasterStationStateChanged = 67113040,

        //Accounts
        HT_GetAccountsInformation = 67117136,
        HT_SetAccountsInformation = 67117137,
        HT_AccountsInformationChanged = 67117138,
        HT_CurrentAccountWasChanged = 67117139,

        // voice events
        HT_TransmitChangedReport = 67125344,
        HT_TransmitBegin = 67125345,
        HT_TransmitEnd = 67125346,
        HT_VoiceSessionBegun = 67117155,
        HT_RadioModeChangedReport = 67113077,
        HT_ChannelChangeRequest = 67113078,

        //Event history request
        HT_GetAllMessagesReport = 67117184,

        // File send/receive:
        HT_BeginUploadFile = 67117280,
        HT_UploadFilePart = 67117281,
        HT_FinishUploadFile = 67117282,
        HT_ReadyForNextPart = 67117283,
        HT_BeginUploadFileResponse = 67117284,
        HT_GatewayConnectionChangedEvent = 67117285,
        HT_GatewayConfigChangedEvent = 67117286,

        HT_RequestFile = 67117290, // Client -> Server
        HT_RequstUpdateConsole = 67117291, // Client -> Server

        //Time synchronisation
        HT_GetServerTimeOffset = 67117310,

        /// <summary>
        /// 67121151 = 0x04002FFF: Slow queue and 0xFFF, the largest id that the 12 low bits can
        /// hold.
        /// </summary>
        HT_GetServerVersion = 67121151, //Server Version

        HT_GetServerLicense = 67174398,
        HT_SetServerLicense = 67174399,

        #endregion Network HyTracks Gateway

        #region Network HTGateway

        /// <summary>
        /// 134225921 = 0x08002001: HyTracksGateway protocol 0x08, Slow queue and id 0x01.
        /// HTG_Update 134225952 is 0x08002020.
        /// </summary>
        HTG_Connect = 134225921,
        HTG_GetConfig = 134225922,
        HTG_SetConfig = 134225923,
        HTG_Update = 134225952,

        #endregion Network HTGateway

        #region Network ZENROREL
        //request
        ZENRORELRequest = 0x900_0100,
        /// <summary>
        /// 0x0900_0100, 0x0900_0200 and 0x0900_0400 are the request, reply and event groups.
        /// Example: ZENRORELRequestLogon 150999298 = 0x09001102 is a Fast request with id 0x02.
        /// ZENRORELRequestLogonFinish 150999311 = 0x0900110F carries the request group bit although
        /// it is listed under replies.
        /// </summary>
        ZENRORELReply = 0x900_0200,
        /// <summary>
        /// 0x09000400 is the ZENROREL event-group head. The events below run from
        /// ZENRORELEventCommandError 0x09000400 to 0x0900040F, with no queue bits.
        /// </summary>
        ZENRORELEvent = 0x900_0400,

        ZENRORELRequestLogon = 150999298,
        ZENRORELRequestLogout = 150999299,
        ZENRORELRequestGetObjects = 151003396,
        ZENRORELRequestObjectChange = 151003397,
        ZENRORELRequestGetTransmits = 150999302,
        ZENRORELRequestAudioPath = 150999303,
        /// <summary>
        /// 151011592 = 0x09004108: Voice queue, request bit and id 0x08. BeginTransmit 0x09004109
        /// and EndTransmit 0x0900410A follow, while the requests around them are Fast or Slow.
        /// </summary>
        ZENRORELRequestInitTransmit = 151011592,
        ZENRORELRequestBeginTransmit = 151011593,
        ZENRORELRequestEndTransmit = 151011594,
        ZENRORELRequestGetRegisteredClients = 151003403,
        ZENRORELRequestServerConfig = 151003404,
        ZENRORELRequestGetTransmitHistory = 151003405,
        ZENRORELRequestGetAudio = 151003406,

        //reply
        ZENRORELRequestLogonFinish = 150999311,
        /// <summary>
        /// 150995456 = 0x09000200: reply group with id 0 and no queue bits. Every ZENROREL reply
        /// listed here, up to ZENRORELReplyGetAudio 0x0900020B, lacks queue bits, unlike the
        /// requests.
        /// </summary>
        ZENRORELReplyError = 150995456,
        ZENRORELReplyEmpty = 150995457,
        ZENRORELReplyLogon = 150995458,
        ZENRORELReplyLogout = 150995459,
        ZENRORELReplyGetObjects = 150995460,
        ZENRORELReplyObjectChange = 150995461,
        ZENRORELReplyGetTransmits = 150995462,
        ZENRORELReplyAudioPath = 150995463,
        /// <summary>
        /// Request and reply share their id byte from Logon (0x02) through AudioPath (0x07). From
        /// this entry on they do not: 150995464 = 0x09000208, while
        /// ZENRORELRequestGetRegisteredClients is 0x0900210B. A reply therefore cannot be found
        /// from its request's low byte.
        /// </summary>
        ZENRORELReplyGetRegisteredClients = 150995464,
        ZENRORELReplyServerConfig = 150995465,
        ZENRORELReplyGetTransmitHistory = 150995466,
        ZENRORELReplyGetAudio = 150995467,

        //events
        ZENRORELEventCommandError = 150995968,
        ZENRORELEventObjectChanged = 150995973,
        ZENRORELEventTransmitChanged = 150995974,
        ZENRORELEventMonitorTrainRegister = 150995976,
        ZENRORELEventRadioStateChanged = 150995977,
        ZENRORELEventLocationChanged = 150995978,
        ZENRORELEventRadioCallAlert = 150995979,
        ZENRORELEventRadioEmergency = 150995980,
        ZENRORELEventRepeaterStateChanged = 150995981,
        ZENRORELEventRegisteredClientChanged = 150995982,
        ZENRORELEventStationContactStateChanged = 150995983,
        #endregion Network ZENROREL

        #region Network Bank
        /// <summary>
        /// 0x0A000100 is the Bank protocol id 0x0A with the request-group bit, and it has no id or
        /// queue bits.
        /// </summary>
        BankDefault = 0xA00_0100,	// BANK
        #endregion Network Bank

        #region EnterPortClient
        Ent4Request = 0x5000100, // Enterprise V4 request group.
        Ent4Reply = 0x5000200, // Enterprise V4 reply group.
        Ent4Event = 0x5000400, // Enterprise V4 event group.

        /// <summary>
        /// 83890434 = 0x05001102: EnterpriseV4 request, Fast queue, id 0x02. Ent4ReplyLogon
        /// 83886594 = 0x05000202 keeps id 0x02 and has no queue bits, the same shape as the
        /// ZENROREL codes.
        /// </summary>
        Ent4RequestLogon   = 83890434,
        Ent4RequestLogout  = 83890435,
        /// <summary>
        /// 83890436 = 0x05001104: EnterpriseV4 request, Fast queue, id 0x04.
        /// </summary>
        Ent4RequestServerMap = 83890436,
        /// <summary>
        /// 83886592 = 0x05000200: reply group with id 0. Ent4EventCommandError 83887104 =
        /// 0x05000400 is the event head with id 0, the same shape as ZENRORELReplyError and
        /// ZENRORELEventCommandError.
        /// </summary>
        Ent4ReplyError     = 83886592,
        Ent4ReplyEmpty     = 83886593,
        Ent4ReplyLogon     = 83886594,
        Ent4ReplyLogout    = 83886595,
        Ent4EventCommandError = 83887104,
        #endregion EnterPortClient

        #region TracerClient
        TrRequest = 0x3000100, // Tracer.Client request group.
        TrReply = 0x3000200, // Tracer.Client reply group.
        TrEvent = 0x3000400, // Tracer.Client event group.

        /// <summary>
        /// 50331905 = 0x03000101: Tracer protocol, request group and id 0x01, without queue bits.
        /// TrReplyResult 0x03000201 and TrEventMessage 0x03000401 also use id 0x01 in their own
        /// groups.
        /// </summary>
        TrRequestConnect = 50331905,
        TrRequestFilter = 50331906,
        TrRequestDisconnect = 50331907,
        // Tracer v1.0 tracer events:
        TrReplyResult = 50332161,
        TrEventMessage = 50332673,
        #endregion TracerClient

        #region Queue Flag
        /// <summary>
        /// Each queue value is a single bit in 0xF000. For example, SyncRequest 0x1001 &amp;
        /// QueueFlag gives 0x1000, which is Fast, and Voice_BeginTransmit 0x4121 &amp; QueueFlag
        /// gives 0x4000, which is Voice.
        /// </summary>
        Fast = 0x0000_1000,
        Slow = 0x0000_2000,
        Voice = 0x0000_4000,
        Force = 0x0000_8000,
        /// <summary>
        /// This is a mask, not a queue. When a code masks to 0, as ZENRORELReplyError 0x09000200
        /// and the Ms alarm events do, it has no queue bit set.
        /// </summary>
        QueueFlag = 0x0000_F000,
        #endregion Queue Flag

        #region Protocol Flag
        /// <summary>
        /// Protocol id 0. Radio server codes such as SyncRequest 0x1001 and Admin_Login 0x2080 mask
        /// to this value, and it is the same value as None.
        /// </summary>
        RadioServer = 0,
        SourcePoint = 0x0100_0000, //0x01000000 = 16777216
        /// <summary>
        /// 0x02000000 is the protocol of the Ms codes: MsGetConfig 0x02002001 &amp; ProtocolFlag
        /// gives it.
        /// </summary>
        MonitoringServer = 0x0200_0000,
        HyTracksServer = 0x0400_0000,
        /// <summary>
        /// Protocol ids are 4-bit numbers, not bit flags. Tracer 0x03 contains the bits of
        /// SourcePoint 0x01 and MonitoringServer 0x02, and ZENROREL 0x09 contains HyTracksGateway
        /// 0x08. A protocol must therefore be matched by equality after masking, never by a bit
        /// test.
        /// </summary>
        EnterpriseV4 = 0x0500_0000,
        /// <summary>
        /// 0x06000000 is the protocol of the NT_ codes: NT_ClientConnectionChanged 0x06002002 masks
        /// to it.
        /// </summary>
        NexeTalkServer = 0x0600_0000,
        HyTracksGateway = 0x0800_0000,
        ZENROREL = 0x0900_0000,
        Bank = 0x0A00_0000,
        Tracer = 0x0300_0000,
        /// <summary>
        /// Masks bits 24 to 27. Example: ZENRORELRequestLogon 0x09001102 &amp; ProtocolFlag gives
        /// 0x09000000, which equals ZENROREL, and HTG_Connect 0x08002001 gives 0x08000000, which
        /// equals HyTracksGateway.
        /// </summary>
        ProtocolFlag = 0b1111_0000_0000_0000_0000_0000_0000, // 0b0000_1111_0000_0000_0000_0000_0000_0000 = 251658240
        #endregion Protocol Flag

        #region Application Flags
        /// <summary>
        /// The application codes lie in 0x00FF0000 (SystemFlag) and are numbers, not single bits.
        /// DeliveryAck 0x30000 contains Ping's 0x10000, and ConnectResponse 0x50000 contains
        /// ConnectRequest's 0x40000, so they are told apart by comparing value &amp; SystemFlag for
        /// equality.
        /// </summary>
        Ping = 0x10000,
        DeliveryAck = 0x30000,
        ConnectRequest = 0x40000,
        ConnectResponse = 0x50000,
        AuthenticationRequest = 0x60000,
        AuthenticationData = 0x70000,
        #endregion Application Flags

        /// <summary>
        /// Masks bits 16 to 23. For a command code such as SyncResponse 0x1002 or
        /// SpRequestAuthorize 0x01001101 the masked value is 0, which equals none of the
        /// application flags.
        /// </summary>
        SystemFlag = 0xFF0000,
        #region Names used by the client API and the object library
        /// <summary>
        /// The names below are used by the request, response and event classes of the object library
        /// and by the client API. Replies, errors and the logon flow share the codes of the older names
        /// above (a reply is SyncResponse, an error ServerError); the other names have codes of their
        /// own in 0x2800..0x2FFF (Slow queue, radio server protocol), in the order of their names.
        /// VoiceDataCommand is the Voice queue bit: pushes whose queue bits equal it go to the voice
        /// queue of the client API.
        /// </summary>
        Answer = SyncResponse,
        /// <summary>
        /// Because these aliases equal older members, a switch on CommandEnum can use only one name
        /// per value: case Answer next to case SyncResponse gives a duplicate case label and does
        /// not compile.
        /// </summary>
        SystemCommand = SyncResponse,
        BackOfficeResult = SyncResponse,
        Error = ServerError,
        SERVER_ERROR_COMMAND = ServerError,
        ServerErrorResponse = ServerError,
        VoiceDataCommand = Voice,
        /// <summary>
        /// 4101 = 0x1005 is the Fast-queue id after CancelTask 0x1004, and no older name has this
        /// value.
        /// </summary>
        Continue = 4101,
        ServerConfig = Admin_QueryServerConfig,
        ServerState = Admin_QueryServerState,
        cmdLogonClient = Admin_Login,
        LogonClientRequest = Admin_Login,
        cmdLogonTest = Admin_LogonTest,
        TestLogonRequest = Admin_LogonTest,
        cmdLogonEnd = Admin_LoginEnd,
        cmdLogoffClient = Admin_Logoff,
        Auth = Admin_AuthRequest,
        RegisterVoiceRequest = Admin_RegisterVoice,
        UnregisterVoiceRequest = Admin_UnregisterVoice,
        Installer = Admin_InstallerRequest,
        /// <summary>
        /// This refers forward to GetDispatchers (0x28EB) further down, which C# allows between
        /// enum members. GET_DISPATCHERS 0x28D4 is a different value, so the two spellings do not
        /// compare equal.
        /// </summary>
        GetDispatchersRequest = GetDispatchers,
        /// <summary>
        /// 9218 = 0x2402 is a radio server code in the Slow queue, between GetExternalConnections
        /// 9217 and LockUnlockByRadioId 9232.
        /// </summary>
        GetModbusConnections = 9218,
        /// <summary>
        /// 9314 = 0x2462 directly follows LoneWorkerDispatcherAlarm 9313 = 0x2461.
        /// </summary>
        ResetLoneWorkerDispatcher = 9314,
        /// <summary>
        /// 0x2800 = 10240: Slow queue bit 0x2000 plus 0x800, under protocol 0. The run ends at
        /// WorkflowUnbindFromGroup 0x29FC. Every other radio server code in this enum is below
        /// 0x2800 or in the Fast and Voice ranges, so none of these values repeats an older one.
        /// </summary>
        AbortBeaconMapUploading = 0x2800,
        AckFlagRequest = 0x2801,
        ACTIVATE_BINARYPATCH = 0x2802,
        ACTIVATE_CROSSPATCH = 0x2803,
        ActivatePolicy = 0x2804,
        ActualTransmitsInfo = 0x2805,
        ADD_BINARYPATCH = 0x2806,
        ADD_CROSSPATCH = 0x2807,
        ADD_DEVICES_RANGE = 0x2808,
        ADD_UPDATE_DEVICEGROUP = 0x2809,
        AddMissedAllocationDataRequest = 0x280A,
        AddPolicyRequest = 0x280B,
        AddSheduledTaskRequest = 0x280C,
        AddTagDetectingTaskRequest = 0x280D,
        AddUpdateBeacon = 0x280E,
        AddUpdateCustomJobTicketFieldsRequest = 0x280F,
        AddUpdateCustomTagRequest = 0x2810,
        AddUpdateDevice = 0x2811,
        AddUpdateDeviceList = 0x2812,
        AddUpdateJobStatusDescriptorRequest = 0x2813,
        AddUpdateJobTicketRequest = 0x2814,
        AddUpdateJobTicketTemplateRequest = 0x2815,
        AddUpdateLogicalGroupRequest = 0x2816,
        AddUpdateMapObject = 0x2817,
        AddUpdateObjectsInLogicalGroupsRequest = 0x2818,
        AddUpdateProfileRequest = 0x2819,
        AddUpdateRadiouser = 0x281A,
        AddUpdateRadiousersRange = 0x281B,
        AddUpdateRfReaderRequest = 0x281C,
        AddUpdateRoute = 0x281D,
        AddUpdateScadaDeviceRequest = 0x281E,
        AddUpdateSmsProfileRequest = 0x281F,
        AddUpdateStatusRequest = 0x2820,
        ASSIGN_JOB_TICKET = 0x2821,
        BACKUP_SETTING_COMMAND = 0x2822,
        BackupPath = 0x2823,
        BEACON_ALARMS_COMMAND = 0x2824,
        BEACON_COMMAND = 0x2825,
        BEACON_MAP_COMMAND = 0x2826,
        BEACON_PING_COMMAND = 0x2827,
        BEACON_SIGNAL_COMMAND = 0x2828,
        /// <summary>
        /// 0x2829 &amp; QueueFlag gives 0x2000 (Slow), not VoiceDataCommand 0x4000, while the older
        /// Voice_BeginTransmit 0x4121 masks to 0x4000. The two transmit names therefore fall on
        /// different sides of the voice-queue rule.
        /// </summary>
        BeginTransmitRequest = 0x2829,
        BINARY_PATCH_MODE_COMMAND = 0x282A,
        CallDevice = 0x282B,
        CallDeviceRemoteControl = 0x282C,
        CallDispatcher = 0x282D,
        CallDispatcherGroup = 0x282E,
        CallGroup = 0x282F,
        CANCEL_JOB_TICKET = 0x2830,
        CapacityInfoUpdate = 0x2831,
        ChangeJobTicketStatusRequest = 0x2832,
        ChatEnqueueUploadAttachmentRequest = 0x2833,
        ChatEvent = 0x2834,
        ChatGetChats = 0x2835,
        ChatGetChatsRequest = 0x2836,
        ChatGetLinksRequest = 0x2837,
        ChatGetMessagesByIDsRequest = 0x2838,
        ChatGetMessagesRequest = 0x2839,
        ChatGetStatusRequest = 0x283A,
        ChatGetTokenRequest = 0x283B,
        ChatGetUsersRequest = 0x283C,
        ChatSendMessageRequest = 0x283D,
        ChatSendMessageStatusRequest = 0x283E,
        ChatSetAttachmentStateRequest = 0x283F,
        ChatSetParametersRequest = 0x2840,
        CheckCustomTagRequest = 0x2841,
        CheckUpdateTelemetryObject = 0x2842,
        ClientAddChangeJobTicketStatusRequest = 0x2843,
        ClientRenameTelemetryProfileRequest = 0x2844,
        CMD_ADD_EXTENDED_NOTE_TO_MESSAGE = 0x2845,
        CMD_ADD_EXTENDED_NOTE_TO_STATUS_MESSAGE = 0x2846,
        CMD_ADD_NOTIFY_MESSAGE = 0x2847,
        CMD_ADD_NOTIFY_STATUS_CHANGE_MESSAGE = 0x2848,
        CMD_ADD_UPDATE_CUSTOM_COMMENT_CONTROLS = 0x2849,
        CMD_CUSTOM_SCADA_TAGS = 0x284A,
        CMD_DELETE_MESSAGE_TEMPLATE = 0x284B,
        CMD_GET_CUSTOM_COMMENT_CONTROLS = 0x284C,
        CMD_GET_MESSAGE_TEMPLATES = 0x284D,
        CMD_GET_NOTIFY_MESSAGES = 0x284E,
        CMD_GET_NOTIFY_STATUS_CHANGE_MESSAGES = 0x284F,
        CMD_LOCK_OPERATOR = 0x2850,
        CMD_MAP_ADD_UPDATE_CUSTOM_MAP_OBJECT = 0x2851,
        CMD_MAP_DELETE_MANY_OBJECTS = 0x2852,
        CMD_MAP_INDOOR_LAYER = 0x2853,
        CMD_MAP_INDOOR_LAYER_CONTAINER = 0x2854,
        CMD_REQUESTED_INFO_PLC = 0x2855,
        CMD_REQUESTED_SCADA_TAGS = 0x2856,
        CMD_SCADA_PUBLIC_ANNOUNCEMENT = 0x2857,
        CMD_SCADA_PUBLIC_ANNOUNCEMENT_COMMAND = 0x2858,
        CMD_SCADA_PUBLIC_ANNOUNCEMENT_ZONE = 0x2859,
        CMD_SCADA_TAGS = 0x285A,
        CMD_SEND_MESSAGE = 0x285B,
        CMD_SET_NOTIFY_MESSAGE_COMMENT = 0x285C,
        CMD_SET_NOTIFY_STATUS_CHANGE_COMMENT = 0x285D,
        CMD_SYSTEM_SCADA_TAGS = 0x285E,
        CMD_UNLOCK_OPERATOR = 0x285F,
        CMD_UPLOAD_MESSAGE_TEMPLATE = 0x2860,
        cmdAddUpdateUser = 0x2861,
        cmdAddUpdateUserGroup = 0x2862,
        CmdCallAlertResponse = 0x2863,
        cmdChangePassword = 0x2864,
        cmdDeleteUser = 0x2865,
        cmdDeleteUserGroup = 0x2866,
        cmdDisconnectUser = 0x2867,
        cmdGetUserGroups = 0x2868,
        cmdGetUsers = 0x2869,
        CmdMuteDispatchers = 0x286A,
        cmdPostClientMessage = 0x286B,
        cmdSipConference = 0x286C,
        CmdSipGetPhoneAliases = 0x286D,
        CmdSipGetPhoneRedirects = 0x286E,
        CmdSipGetPhoneUsers = 0x286F,
        cmdSipMerge = 0x2870,
        CmdSipModifyPhoneAlias = 0x2871,
        CmdSipModifyPhoneRedirect = 0x2872,
        CmdSipModifyPhoneUser = 0x2873,
        cmdSipMute = 0x2874,
        cmdSipPhoneRedirect = 0x2875,
        cmdTeltonika = 0x2876,
        cmdTestAdminAccess = 0x2877,
        cmdUserSetDispatcherState = 0x2878,
        COMMAND_FINISHED_COMMAND = 0x2879,
        COMMENT_TEMPLATE_COMMAND = 0x287A,
        CreateMobileClientProfile = 0x287B,
        CreateRadioStatusProfile = 0x287C,
        CreateTableRequest = 0x287D,
        CreateTelemetryProfileRequest = 0x287E,
        CreateTextMessageProfileRequest = 0x287F,
        CROSS_PATCH_DESCRIPTOR_COMMAND = 0x2880,
        CROSS_PATCH_SESSION_COMMAND = 0x2881,
        CUSTOM_FIELD_COMMAND = 0x2882,
        CUSTOM_FIELD_VALUE_COMMAND = 0x2883,
        CUSTOM_IMAGE_COMMAND = 0x2884,
        CUSTOM_JOB_TICKET_FIELD_COMMAND = 0x2885,
        CUSTOM_RID_COMMAND = 0x2886,
        CUSTOM_SCADA_TAG_COMMAND = 0x2887,
        DALTATOR_PUSH_TEXT_MESSAGE = 0x2888,
        DALTATOR_SEND_BINARY_MESSAGE = 0x2889,
        DATA_SESSION_REQUEST_COMMAND = 0x288A,
        DATABASE_INFO_COMMAND = 0x288B,
        DatabaseBackupSettingRequest = 0x288C,
        DatabaseInfo = 0x288D,
        DatabaseResource = 0x288E,
        DataSession = 0x288F,
        DataSessionComplete = 0x2890,
        DEL_DEVICE = 0x2891,
        DELETE_BINARYPATCH = 0x2892,
        DELETE_CROSSPATCH = 0x2893,
        DELETE_DEVICEGROUP = 0x2894,
        DELETE_JOB_TICKET = 0x2895,
        DELETE_JOB_TICKET_STATUS_DESCRIPTOR = 0x2896,
        DeleteBeacon = 0x2897,
        DeleteBeaconFromMapRequest = 0x2898,
        DeleteBeaconMap = 0x2899,
        DeleteCustomJobTicketFieldsRequest = 0x289A,
        DeleteCustomMapObject = 0x289B,
        DeleteDeviceActiveList = 0x289C,
        DeleteDeviceList = 0x289D,
        DeleteFile = 0x289E,
        DeleteJobTicketTemplateRequest = 0x289F,
        DeleteLogicalGroupRequest = 0x28A0,
        DeleteMapObject = 0x28A1,
        DeleteMobileClientProfile = 0x28A2,
        DeleteObjectFromMap = 0x28A3,
        DeletePolicyRequest = 0x28A4,
        DeleteProfileRequrest = 0x28A5,
        DeleteRadioStatusProfile = 0x28A6,
        DeleteRadioUser = 0x28A7,
        DeleteRoute = 0x28A8,
        DeleteScadaQueryRequest = 0x28A9,
        DeleteSheduledTaskRequest = 0x28AA,
        DeleteSmsProfileRequrest = 0x28AB,
        DeleteStatusRequest = 0x28AC,
        DeleteTelemetryProfileRequest = 0x28AD,
        DeleteTextMessageProfileRequest = 0x28AE,
        DEVICE_GROUPS_COMMAND = 0x28AF,
        DEVICE_LISTS_COMMAND = 0x28B0,
        DEVICE_LOCATION_CHANGED_COMMAND = 0x28B1,
        DEVICE_TELEMETRY_CHANGED = 0x28B2,
        DeviceMasterRadioRequest = 0x28B3,
        DeviceRequest = 0x28B4,
        DEVICES_ACTIVE_LIST_COMMAND = 0x28B5,
        DEVICES_COMMAND = 0x28B6,
        DEVICES_STATE_COMMAND = 0x28B7,
        DISCONNECT_USER_COMMAND = 0x28B8,
        DispatchersActivityRequest = 0x28B9,
        DOWNLOAD_DEVICES_COMMAND = 0x28BA,
        DOWNLOAD_GROUPS_COMMAND = 0x28BB,
        DOWNLOAD_LISTS_COMMAND = 0x28BC,
        DOWNLOAD_MAP_COMMAND = 0x28BD,
        DownloadBeaconMap = 0x28BE,
        DownloadData = 0x28BF,
        DownloadFileFinish = 0x28C0,
        DownloadFileStart = 0x28C1,
        DownloadImage = 0x28C2,
        EMAIL_PROFILE_COMMAND = 0x28C3,
        EnableOrDisableUserRequest = 0x28C4,
        END_DOWNLOAD_MAP_COMMAND = 0x28C5,
        EndTransmitRequest = 0x28C6,
        ESCALATION_ALARM_COMMAND = 0x28C7,
        EventManagementAcceptsPrivateCallRequest = 0x28C8,
        ExecuteBackupDatabase = 0x28C9,
        FinishBeaconMapLoading = 0x28CA,
        GET_BINARYPATCH_MODES = 0x28CB,
        GET_CROSSPATCH_DESCRIPTORS = 0x28CC,
        GET_CROSSPATCHSESSIONS = 0x28CD,
        GET_CUSTOM_FIELD = 0x28CE,
        GET_CUSTOM_FIELD_VALUE = 0x28CF,
        GET_DEVICE_LISTS = 0x28D0,
        GET_DEVICE_MASTER_RADIO = 0x28D1,
        GET_DEVICE_PATH = 0x28D2,
        GET_DEVICEGROUPS = 0x28D3,
        GET_DISPATCHERS = 0x28D4,
        GET_EMAIL_CONFIG = 0x28D5,
        GET_EXTERNAL_CONNECTIONS = 0x28D6,
        GET_IP_CAMERAS = 0x28D7,
        GET_JOB_TICKET_STATUS_DESCRIPTORS = 0x28D8,
        GET_JOB_TICKETING_VISUAL_INFO = 0x28D9,
        GET_JOB_TICKETS = 0x28DA,
        GET_PLC_COMMAND = 0x28DB,
        GET_RSSICOVER_DATA_COMMAND = 0x28DC,
        GET_UNREGISTERED_DEVICES = 0x28DD,
        GetActivePolicies = 0x28DE,
        GetBeaconAlarms = 0x28DF,
        GetBeaconHistory = 0x28E0,
        GetBeaconLocations = 0x28E1,
        GetBeaconMaps = 0x28E2,
        GetBeaconPath = 0x28E3,
        GetCustomJobTicketFieldsRequest = 0x28E4,
        GetCustomTagRequest = 0x28E5,
        GetDeviceActiveLists = 0x28E6,
        GetDevices = 0x28E7,
        GetDevicesBeaconCoords = 0x28E8,
        GetDevicesPathOfRadioUser = 0x28E9,
        GetDeviceState = 0x28EA,
        GetDispatchers = 0x28EB,
        GetEscalationAlarm = 0x28EC,
        GetHistory = 0x28ED,
        GetHistoryAtMoment = 0x28EE,
        GetJobTicketsChangeStatusRequest = 0x28EF,
        GetJobTicketTemplatesRequest = 0x28F0,
        GetLANRINIXLockers = 0x28F1,
        GetLogicalGroupsRequest = 0x28F2,
        GetMapObjects = 0x28F3,
        GetMFARequest = 0x28F4,
        GetMobileClientConfig = 0x28F5,
        GetModbusConfigsRequest = 0x28F6,
        GetObjectLocations = 0x28F7,
        GetPolicies = 0x28F8,
        GetProfilesRequest = 0x28F9,
        GetRadioJobTicketTemplateRequest = 0x28FA,
        GetRadioStatusConfig = 0x28FB,
        GetReport = 0x28FC,
        GetRequestToTalkConfig = 0x28FD,
        GetRoutes = 0x28FE,
        GetRssiDataRequest = 0x28FF,
        GetScadaQueriesRequest = 0x2900,
        GetSerialPortsRequest = 0x2901,
        GetServerAudioRequest = 0x2902,
        GetServerConfig = 0x2903,
        GetServerParam = 0x2904,
        GetServerStatus = 0x2905,
        GetSheduledTasksRequest = 0x2906,
        GetSmsConfigRequest = 0x2907,
        GetSmsProfilesRequest = 0x2908,
        GetSosCallBoxRequest = 0x2909,
        GetTelemetryConfigRequest = 0x290A,
        GetTelemetryObjects = 0x290B,
        GetTextMessageProfilesRequest = 0x290C,
        GetTriggersRequest = 0x290D,
        GetVolumeRequest = 0x290E,
        GetWorkflowCommands = 0x290F,
        GetWorkflowStatuses = 0x2910,
        GPS_PROFILE_COMMAND = 0x2911,
        HISTORY_DATA_RECEIVED = 0x2912,
        IMAGE_RECEIVED_COMMAND = 0x2913,
        IMPORT_BEACON_FIREBIRD_RESPONSE_COMMAND = 0x2914,
        ImportBeaconFromFirebird = 0x2915,
        ImportExportObjects = 0x2916,
        INDOOR_LAYER_COMMAND = 0x2917,
        INDOOR_LAYER_CONTAINER_COMMAND = 0x2918,
        INIT_TRANSMIT_RESULT_COMMAND = 0x2919,
        InitTransmitCompleteEvent = 0x291A,
        IO_STATE_COMMAND = 0x291B,
        IP_CAMERA_COMMAND = 0x291C,
        JOB_STATUS_DESCRIPTOR_COMMAND = 0x291D,
        JOB_TICKET_COMMAND = 0x291E,
        JOB_TICKET_TEMPLATE_COMMAND = 0x291F,
        LANRINIX_LOCK_DESCRIPTION_CHANGED_COMMAND = 0x2920,
        LANRINIX_UNLOCK_COMMAND = 0x2921,
        LICENSE_EXPIRATION_COMMAND = 0x2922,
        LICENSE_INFO_COMMAND = 0x2923,
        LoadVoiceCallState = 0x2924,
        LOCK_DEVICE = 0x2925,
        LockUnlockDeviceByRadioId = 0x2926,
        LOGICAL_GROUPS_COMMAND = 0x2927,
        LOGON_CLIENT_RESPONSE_COMMAND = 0x2928,
        MANAGE_CHANNEL_COMMAND = 0x2929,
        MANAGE_VIDEO_STREAM_COMMAND = 0x292A,
        ManageChannelEvent = 0x292B,
        MANAGEMENT_PRIVATE_CALL_ACCEPTED_COMMAND = 0x292C,
        MANAGEMENT_PRIVATE_CALL_CONFIRMATION_COMMAND = 0x292D,
        MANAGEMENT_PRIVATE_CALL_REQUEST_COMMAND = 0x292E,
        ManageVideoStreamRequest = 0x292F,
        MAP_OBJECT_COMMAND = 0x2930,
        MESSAGE_TEMPLATE_COMMAND = 0x2931,
        MOBILE_CLIENT_PROFILE_COMMAND = 0x2932,
        MODBUS_CONFIG_COMMAND = 0x2933,
        ModifyTelemetryObject = 0x2934,
        MonitorChannelRequest = 0x2935,
        MuteVoiceRequest = 0x2936,
        NOTIFY_CHANGE_STATUS_MESSAGE_COMMAND = 0x2937,
        NOTIFY_DISPATCHER_COMMAND = 0x2938,
        NOTIFY_MESSAGE_COMMAND = 0x2939,
        OBJECT_LOCATION_COMMAND = 0x293A,
        OcasoDownloadRequestCommand = 0x293B,
        OPEN_CAMERA_COMMAND = 0x293C,
        OPTION_BOARD_RAW_FRAME = 0x293D,
        PHONE_CONTACT_COMMAND = 0x293E,
        POLICIES_COMMAND = 0x293F,
        POLICY_COMMAND = 0x2940,
        PostUserDataDeviceMessage = 0x2941,
        PUBLIC_ANNOUNCEMENT_COMMAND_COMMAND = 0x2942,
        PUBLIC_ANNOUNCEMENT_UNIT_COMMAND = 0x2943,
        PUBLIC_ANNOUNCEMENT_ZONE_COMMAND = 0x2944,
        QUERY_CHANNEL_ZONE = 0x2945,
        QueryDatabasesListRequest = 0x2946,
        QueryDeviceActivity = 0x2947,
        QueryDeviceLocation = 0x2948,
        QueryDeviceOptionboardEquipped = 0x2949,
        QueryJobTicketInfoFromRadioRequest = 0x294A,
        QueryNearestBeacon = 0x294B,
        RADIO_STATUS_PROFILE_COMMAND = 0x294C,
        RADIO_USERS_COMMAND = 0x294D,
        RefreshTelemetry = 0x294E,
        REGISTERED_CLIENT_COMMAND = 0x294F,
        ReportLogo = 0x2950,
        ReportQueryRecordset = 0x2951,
        ReportRecord = 0x2952,
        ReportResult = 0x2953,
        REQ_ENABLE_DISABLE_GPS = 0x2954,
        REQ_GET_DEVICE_COMMANDS = 0x2955,
        REQ_GET_GPS_PROFILES = 0x2956,
        REQ_GPS_ADD_UPDATE_PROFILE = 0x2957,
        REQ_GPS_DELETE_PROFILE = 0x2958,
        REQ_RESET_GPS = 0x2959,
        ReqAddUpdateSwiftConfiguration = 0x295A,
        ReqAddUpdateSwiftEventProfile = 0x295B,
        ReqAddUpdateTag = 0x295C,
        ReqAddUpdateTagSupervisor = 0x295D,
        ReqDeleteAllUnregisteredTags = 0x295E,
        ReqDeleteRfReader = 0x295F,
        ReqDeleteSwiftConfiguration = 0x2960,
        ReqDeleteSwiftEventProfile = 0x2961,
        ReqDeleteTag = 0x2962,
        ReqDeleteTagSupervisor = 0x2963,
        ReqDeleteUnregisteredTag = 0x2964,
        ReqGetAddress = 0x2965,
        ReqGetAllRfReaders = 0x2966,
        ReqGetAllTags = 0x2967,
        ReqGetAllTagSupervisors = 0x2968,
        ReqGetAllUnregisteredTags = 0x2969,
        ReqGetCoordinates = 0x296A,
        ReqGetSwiftConfiguration = 0x296B,
        ReqGetSwiftEventProfiles = 0x296C,
        ReqGetSwiftLicense = 0x296D,
        ReqGetSwiftLicenseLimit = 0x296E,
        ReqMasterIoCommand = 0x296F,
        ReqRadioSwiftConfiguration = 0x2970,
        ReqRefreshMasterIOState = 0x2971,
        ReqResetMasterStation = 0x2972,
        ReqSetSwiftLicense = 0x2973,
        ReqSwiftGetSetRequest = 0x2974,
        REQUEST_SWIFT_USER_EVENT = 0x2975,
        REQUEST_TO_TALK_COMMAND = 0x2976,
        RequestDevice = 0x2977,
        REQUESTED_SCADA_TAG_COMMAND = 0x2978,
        RequestRadioUser = 0x2979,
        RequestToTalkRequest = 0x297A,
        ReqUpdateSystemInfoRequest = 0x297B,
        RF_READERS_COMMAND = 0x297C,
        ROUTE_COMMAND = 0x297D,
        ROUTE_REPORT_COMMAND = 0x297E,
        RTO_CONFIG_COMMAND = 0x297F,
        SaveHistory = 0x2980,
        SCADA_TAG_VALUE_INFO_COMMAND = 0x2981,
        ScanChannelsRequest = 0x2982,
        SCHEDULED_TASKS_COMMAND = 0x2983,
        SendAudioRequest = 0x2984,
        SendCommandScadaDeviceRequest = 0x2985,
        SendMessageExRequest = 0x2986,
        SendSMS = 0x2987,
        SendSwiftUserEventRequest = 0x2988,
        SendTLM = 0x2989,
        SERVER_FILE_COMMAND = 0x298A,
        SERVER_INFO_COMMAND = 0x298B,
        SERVER_PARAM_CHANGED_COMMAND = 0x298C,
        SERVER_PARAMS_COMMAND = 0x298D,
        SERVER_STATUS_COMMAND = 0x298E,
        SERVER_TASK_COMMAND = 0x298F,
        SERVER_TELTONIKA_SLAVE_COMMAND = 0x2990,
        ServerLicenseRequest = 0x2991,
        ServerParamChanged = 0x2992,
        SESSION_INFO_CONFIRMATION_COMMAND = 0x2993,
        SET_CHANNEL_ZONE = 0x2994,
        SET_DEVICE_ACTIVE = 0x2995,
        SET_DEVICE_LOCATION = 0x2996,
        SET_DEVICE_MASTER_RADIO = 0x2997,
        SET_PLC_COMMAND = 0x2998,
        SetAudioRecordingState = 0x2999,
        SetBeaconLocation = 0x299A,
        SetCallToneRequest = 0x299B,
        SetDefaultJobTicketTemplateRequest = 0x299C,
        SetMFARequest = 0x299D,
        SetMobileLocationOnBeaconMap = 0x299E,
        SetObjectLocation = 0x299F,
        SetPriorityConfig = 0x29A0,
        SetRadioUser = 0x29A1,
        SetRadioUserToDevice = 0x29A2,
        SetRequestToTalkConfig = 0x29A3,
        SetServerParam = 0x29A4,
        SetUserState = 0x29A5,
        SetVoiceOptionsRequest = 0x29A6,
        SetVolumeRequest = 0x29A7,
        SIP_CONFIG_CHANGED_COMMAND = 0x29A8,
        SIP_PHONE_USER_CHANGED_COMMAND = 0x29A9,
        SIP_PROFILE_CHANGED_COMMAND = 0x29AA,
        SIP_REDIRECT_COMMAND = 0x29AB,
        SipAccept = 0x29AC,
        SipBye = 0x29AD,
        SipDecline = 0x29AE,
        SipGetConfig = 0x29AF,
        SipGetProfiles = 0x29B0,
        SipGetRegistration = 0x29B1,
        SipHold = 0x29B2,
        /// <summary>
        /// 0x29B3 masks to the Slow queue, whereas the older Sip_Invite 16698 = 0x413A masks to
        /// Voice. The two names are different values.
        /// </summary>
        SipInvite = 0x29B3,
        SipModifyProfile = 0x29B4,
        SipPhoneContact = 0x29B5,
        SipPhoneUser = 0x29B6,
        SipRedirectCall = 0x29B7,
        SipSetConfig = 0x29B8,
        SMS_PROFILE_COMMAND = 0x29B9,
        SOS_CALL_BOX_CHANGED_COMMAND = 0x29BA,
        SosCallBoxConfirmSos = 0x29BB,
        SosCallBoxGetLog = 0x29BC,
        SosCallBoxManageConf = 0x29BD,
        SosCallBoxRequestInfo = 0x29BE,
        SosCallBoxResetAlarm = 0x29BF,
        StartBeaconMapUploading = 0x29C0,
        StartFanRequest = 0x29C1,
        StartRoute = 0x29C2,
        StopFanRequest = 0x29C3,
        StopRoute = 0x29C4,
        SWIFT_CONFIGURATION_COMMAND = 0x29C5,
        SWIFT_EVENT_PROFILE_COMMAND = 0x29C6,
        SWIFT_GET_SET_RESPONSE_COMMAND = 0x29C7,
        SWIFT_LICENSE_COUNTER_COMMAND = 0x29C8,
        SWIFT_STATISTIC_REPORT_COMMAND = 0x29C9,
        SYSTEM_SCADA_TAG_COMMAND = 0x29CA,
        TableInfo = 0x29CB,
        TAGS_COMMAND = 0x29CC,
        TAGS_SUPERVISORS_COMMAND = 0x29CD,
        TELTONIKA_PROFILE_COMMAND = 0x29CE,
        TeltonikaSlaveRequest = 0x29CF,
        TerminateTransmitRequest = 0x29D0,
        TEST_ZEBRA_PRINTER_RESPONSE_COMMAND = 0x29D1,
        TestRecorderChannelsRequest = 0x29D2,
        TestServerParam = 0x29D3,
        TestZebraPrinterRequest = 0x29D4,
        TLM_PROFILE_COMMAND = 0x29D5,
        TMS_PROFILE_COMMAND = 0x29D6,
        TRANSCRIPT_SAVED_COMMAND = 0x29D7,
        TransmitSendSignalRequest = 0x29D8,
        TRIGGER_COMMAND = 0x29D9,
        TRIP_REPORT_COMMAND = 0x29DA,
        UnlockDevicesByRadioId = 0x29DB,
        UNREGISTERED_DEVICES_COMMAND = 0x29DC,
        UNREGISTERED_TAGS_COMMAND = 0x29DD,
        UPDATE_BINARYPATCH = 0x29DE,
        UPDATE_CROSSPATCH = 0x29DF,
        UPDATE_CUSTOM_FIELD_VALUES = 0x29E0,
        UpdateLoneWorkerState = 0x29E1,
        UpdateMobileClientConfigRequest = 0x29E2,
        UpdatePolicyRequest = 0x29E3,
        UpdateRadioStatusProfile = 0x29E4,
        UpdateSheduledTaskRequest = 0x29E5,
        UpdateStateUserEvent = 0x29E6,
        UpdateStationInfoRequest = 0x29E7,
        UpdateTelemetryProfileRequest = 0x29E8,
        UpdateTextMessageProfileRequest = 0x29E9,
        UploadBeaconMapPackage = 0x29EA,
        UploadImageRequest = 0x29EB,
        USER_COMMAND = 0x29EC,
        USERS_GROUP_COMMAND = 0x29ED,
        VIRTUAL_MODBUS_DEVICE_COMMAND = 0x29EE,
        VirtualModbusDeviceRequest = 0x29EF,
        VOICE_CALL_MERGE_COMMAND = 0x29F0,
        VOICE_CALL_STATE_COMMAND = 0x29F1,
        VoiceCallStateChangedEvent = 0x29F2,
        /// <summary>
        /// 0x29F3 &amp; QueueFlag also gives 0x2000. Every entry from 0x2800 to 0x29FC is in the
        /// Slow queue, including those with voice or call in their names.
        /// </summary>
        VoiceTransmit = 0x29F3,
        WORKFLOW_CHANGED_COMMAND = 0x29F4,
        WORKFLOW_COMMAND_FINISHED_COMMAND = 0x29F5,
        WorkflowBindToGroup = 0x29F6,
        WorkflowEmergencyCancelBroadcast = 0x29F7,
        WorkflowPostData = 0x29F8,
        WorkflowPostTelemetry = 0x29F9,
        WorkflowRefreshTelemetry = 0x29FA,
        WorkflowSendSms = 0x29FB,
        /// <summary>
        /// 0x29FC = 10748 is the last and highest value of the run, and no member of this enum uses
        /// 0x29FD through 0x2FFF under protocol 0.
        /// </summary>
        WorkflowUnbindFromGroup = 0x29FC,
        #endregion
    }
}
