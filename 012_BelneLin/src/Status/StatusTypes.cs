/*
 * Declares status enums for channels, data services, monitoring, peers, privacy, radio and
 * repeater modes, service subtypes, sessions, slots, stations, system types and intercom actions.
 * The sub-namespaces add analog, audio path, behavior, GPS and rule-filter codes. PeerServices,
 * PeerServices3, StationCapabilities and GPSFields are [Flags] bit sets, and some of them define
 * composite masks. The others are plain codes, several with aliases or gaps in their numbering.
 * Enums that share member names often use different numbers for them. A value is therefore
 * meaningful only together with its own enum type.
 */
namespace BelneLin.Status
{
    using System;

    public enum ButtonBehaviorType : int
    {
        Button = 0,
        ToggelButtonOnlyOn = 1,
        ToggelButton = 2,
    }

    public enum ChannelTypes : byte
    {
        Conventional = 0,
        Trunking = 1,
        Physical = 2,
    }

    /// <summary>
    /// Auto is 255, far from the contiguous codes 0 to 10. A range check such as value &lt;=
    /// ExtendedData excludes Auto.
    /// </summary>
    public enum DataServiceTypes : byte
    {
        None = 0,
        ExtendedTms = 1,
        Novox = 2,
        SwiftV1 = 3,
        Sprite = 4,
        Kterm = 5,
        Friendly = 6,
        LANRINIX = 7,
        Zebra = 8,
        SwiftV2 = 9,
        ExtendedData = 10,
        Auto = 255,
    }

    /// <summary>
    /// Empty is 255, apart from the command codes 0 and 1.
    /// </summary>
    public enum IOCommandTypes : byte
    {
        Set = 0,
        Pulse = 1,
        Empty = 255,
    }

    /// <summary>
    /// The level number matches the prefix of each name. A comparison such as level &gt;=
    /// L2_CallMonitoring selects levels 2 and 3.
    /// </summary>
    public enum MonitoringLevel : int
    {
        L0_MonitoringDisabled = 0,
        L1_Diagnostics = 1,
        L2_CallMonitoring = 2,
        L3_CallParsing = 3,
    }

    /// <summary>
    /// Each member is a single bit, declared out of bit order; for example, MNIS (bit 23) follows
    /// WirelineService (bit 26). Bits 1, 16 and 21 have no name. AllowLCP20Sites is bit 31, which
    /// needs the uint backing.
    /// </summary>
    [Flags]
    public enum PeerServices : uint
    {
        PrimaryMasterPeer = 1u,
        VoiceCall = 4u,
        DataCall = 8u,
        PacketAuthentication = 16u,
        XNLSlaveDevice = 32u,
        XNLMasterDevice = 64u,
        XNLMasterConnectionStatus = 128u,
        CapacityPlusTrunked_Slot1 = 256u,
        CapacityPlusDataRevert_Slot1 = 512u,
        CapacityPlusTrunked_Slot2 = 1024u,
        CapacityPlusDataRevert_Slot2 = 2048u,
        SystemController = 4096u,
        ConsoleApplication = 8192u,
        CallMonitoring = 16384u,
        CSBKCall = 32768u,
        DataRevertPeer = 131072u,
        VirtualPeer = 262144u,
        PhoneGateway_Slot1 = 524288u,
        PhoneGateway_Slot2 = 1048576u,
        NoLinkEstablishmentWithDataRevertRepeater = 4194304u,
        WirelineService = 67108864u,
        WirelineServiceEnabled_Slot1 = 134217728u,
        WirelineServiceEnabled_Slot2 = 268435456u,
        /// <summary>
        /// MNISStatus_Bit1 and MNISStatus_Bit2 are adjacent bits 24 and 25. Read them together as
        /// ((uint)value &gt;&gt; 24) &amp; 3, giving 0 to 3.
        /// </summary>
        MNIS = 8388608u,
        MNISStatus_Bit1 = 16777216u,
        MNISStatus_Bit2 = 33554432u,
        DigitalVoting = 1073741824u,
        ERDM = 536870912u,
        AllowLCP20Sites = 2147483648u,
    }

    /// <summary>
    /// Bit positions differ from PeerServices for the same names. VoiceCall is 1 here but 4 there,
    /// and ERDM is bit 22 here but bit 29 there. A cast between the two types therefore changes
    /// meaning, and conversion has to map member by member.
    /// </summary>
    [Flags]
    public enum PeerServices3 : uint
    {
        VoiceCall = 1u,
        DataCall = 2u,
        CSBKCall = 4u,
        CallMonitoring = 8u,
        PacketAuthentication = 16u,
        XNLMasterConnectionStatus = 32u,
        PhoneGateway_Slot1 = 64u,
        PhoneGateway_Slot2 = 128u,
        WirelineService = 2048u,
        WirelineServiceEnabled_Slot1 = 4096u,
        WirelineServiceEnabled_Slot2 = 8192u,
        /// <summary>
        /// The two MNIS status bits sit at positions 9 and 10 here, so the combined value is
        /// ((uint)value &gt;&gt; 9) &amp; 3.
        /// </summary>
        MNISStatus_Bit1 = 512u,
        MNISStatus_Bit2 = 1024u,
        AllowLCP20Sites = 32768u,
        ERDM = 4194304u,
    }

    /// <summary>
    /// The codes skip 3 and 6.
    /// </summary>
    public enum PrivacyEnhancedAlgorithms : byte
    {
        None = 0,
        ARC4 = 1,
        DES = 2,
        AES_128 = 4,
        AES_256 = 5,
        AES_Motorola = 7,
    }

    /// <summary>
    /// Clear is an alias of None, so both are 0.
    /// </summary>
    public enum PrivacyTypes : byte
    {
        None = 0,
        Clear = None,
        Basic = 1,
        Enhanced = 2,
    }

    public enum RadioModes : byte
    {
        Unknown = 0,
        Analog = 1,
        Digital = 2,
        Capacity = 3,
    }

    /// <summary>
    /// Digital is 0 here but 2 in RadioModes, so the two enums cannot be cast into each other.
    /// </summary>
    public enum RepeaterModes : byte
    {
        Digital = 0,
        Analog = 1,
        Mixed = 2,
        TierIII = 3,
    }

    /// <summary>
    /// Subtype numbers depend on the service. SwiftV1 is 3 here, 2 in ServiceSignalingSubTypes and
    /// 2 in ServiceTelemetrySubTypes. Mobile is 5 here and in ServiceTextMessagesSubTypes, but 4 in
    /// signaling.
    /// </summary>
    public enum ServiceRegistrationSubTypes : byte
    {
        Default = 0,
        Beacon = 1,
        PresenceNotifier = 2,
        SwiftV1 = 3,
        SwiftV2 = 4,
        Mobile = 5,
    }

    public enum ServiceSignalingSubTypes : byte
    {
        Default = 0,
        Beacon = 1,
        SwiftV1 = 2,
        SwiftV2 = 3,
        Mobile = 4,
    }

    /// <summary>
    /// None is 255 while Default is 0, so default(ServiceTelemetrySubTypes) is Default, not None.
    /// </summary>
    public enum ServiceTelemetrySubTypes : byte
    {
        None = 255,
        Default = 0,
        Novox = 1,
        SwiftV1 = 2,
        SwiftV2 = 3,
        Sprite = 4,
    }

    /// <summary>
    /// Only 0 and 5 are named, and the values between them have no names.
    /// </summary>
    public enum ServiceTextMessagesSubTypes : byte
    {
        Default = 0,
        Mobile = 5,
    }

    public enum ServiceTypes : byte
    {
        Unknown = 0,
        Voice = 1,
        TextMessages = 2,
        Location = 3,
        Telemetry = 4,
        Registration = 5,
        Signaling = 6,
        Data = 7,
        UserData = 8,
        SwiftV1 = 9,
        SwiftV2 = 10,
        JobTickets = 11,
        Repeater = 12,
        MOTOTRBONERepeater = 13,
    }

    public enum ServiceUserDataSubTypes : byte
    {
        Default = 0,
        ExtendedTextMessages = 1,
        ForwardData = 2,
        ShortData = 3,
        SpriteForms = 4,
        Zebra = 5,
        LANRINIX = 6,
        SwiftFormsV1 = 7,
        SwiftFormsV2 = 8,
        ExtendedData = 9,
        TeltonikaData = 10,
    }

    public enum ServiceVoiceSubTypes : byte
    {
        Default = 0,
        Phone = 1,
    }

    /// <summary>
    /// Codes 0 to 13 and the call channel session states 14 to 21 share one byte-backed enum, so
    /// one field can hold either kind.
    /// </summary>
    public enum SessionStates : byte
    {
        Unknown = 0,
        Trying = 1,
        OutRinging = 2,
        InRinging = 3,
        Open = 4,
        Close = 5,
        Busy = 6,
        Decline = 7,
        Error = 8,
        AllChannelsBusy = 9,
        Hangtime = 10,
        Queued = 11,
        Terminated = 12,
        Interrupted = 13,
        /// <summary>
        /// States of a call channel session.
        /// </summary>
        Initializing = 14,
        ActiveNotTransmited = 15,
        ActiveTransmited = 16,
        Finished = 17,
        FinishedByError = 18,
        NotConnectTarget = 19,
        NotConnectTargetByTimeout = 20,
        Rejected = 21,
    }

    /// <summary>
    /// SlotModes and SlotModesLCP both use the values 0 to 3 but name them differently. Only 0
    /// (NoCallSupport) has the same name in both.
    /// </summary>
    public enum SlotModes : byte
    {
        NoCallSupport = 0,
        LocalSiteCallSupportOnly = 1,
        IPSiteConnectCallSupport = 2,
        RESERVED = 3,
    }

    public enum SlotModesLCP : byte
    {
        NoCallSupport = 0,
        TrunkedChannel = 1,
        LocalAreaDataRevertChannel = 2,
        WideAreaDataRevertChannel = 3,
    }

    public enum StationAnalogSubTypes : byte
    {
        Unknown = 0,
        ED137 = 1,
    }

    /// <summary>
    /// Each member is a single bit except ConrolExtentions. ConrolExtentions is 480 = 32 + 64 + 128
    /// + 256, which is MonitorChannel | ScanChannels | ControlTone | ControlInOut. The test (caps
    /// &amp; ConrolExtentions) != 0 checks for any of the four, and == ConrolExtentions checks for
    /// all four.
    /// </summary>
    [Flags]
    public enum StationCapabilities : uint
    {
        SendData = 1u,
        ReceiveData = 2u,
        SendVoice = 4u,
        ReceiveVoice = 8u,
        ConfirmData = 16u,
        MonitorChannel = 32u,
        ScanChannels = 64u,
        ControlTone = 128u,
        ControlInOut = 256u,
        SendRadioControl = 512u,
        ForwardData = 1024u,
        SendRadioCheck = 2048u,
        ReplaceSender = 4096u,
        SendVoiceControl = 8192u,
        ConrolExtentions = 480u,
    }

    public enum StationDigitalSubTypes : byte
    {
        Unknown = 0,
        Mototrbo = 1,
        Repeater = 2,
        SwiftAgent = 3,
        XRC9000 = 4,
        XRT9000 = 5,
        Selex = 6,
        IPChannel = 7,
        DataGateway = 8,
        FS1000 = 9,
        VoiceGateway = 10,
        PhoneGateway = 11,
        Wave = 12,
        Kairos = 13,
        Tetra = 14,
        Zenitel = 15,
    }

    /// <summary>
    /// Unknown is 0 and is the default. The remaining types are 1 to 11.
    /// </summary>
    public enum StationTypes : byte
    {
        Unknown = 0,
        Digital = 1,
        Analog = 2,
        Sip = 3,
        Hytera = 4,
        Kenwood = 5,
        IPChannel = 6,
        Intercom = 7,
        Empty = 8,
        Mobile = 9,
        Teltonika = 10,
        MobileRepeater = 11,
    }

    /// <summary>
    /// The values skip 9: TierIII is 8 and CapacityMax is 10.
    /// </summary>
    public enum SystemTypes : int
    {
        DirectChannel = 0,
        IPSite = 1,
        CommonChannel = 2,
        CapacityPlus = 3,
        ConnectPlus = 4,
        LinkedCapacityPlus = 5,
        Phone = 6,
        Intercom = 7,
        TierIII = 8,
        CapacityMax = 10,
        ERDM = 11,
        Wave = 12,
        NoRF = 13,
        Tetra = 14,
        IPChannel = 15,
        Mobile = 16,
        TrunkGeneric = 17,
        Announcement = 18,
        Teltonika = 19,
    }

    /// <summary>
    /// Standart is an alias of LiveSpeach (0). Values 2 to 8 have no name.
    /// </summary>
    public enum ZenitelActionType : int
    {
        LiveSpeach = 0,
        Standart = LiveSpeach,
        Alarm = 1,
        ClearAlarms = 9,
        ClearActivity = 10,
    }
}

namespace BelneLin.Status.Analog
{
    public enum AnalogExtentions : int
    {
        None = 0,
        IC_F1721D = 1,
        DOS = 2,
    }

    /// <summary>
    /// Byte-backed, with None as 0 and codes 1 to 5.
    /// </summary>
    public enum AnalogSignalingSystems : byte
    {
        None = 0,
        MDC = 1,
        SelectV = 2,
        QuickCall1 = 3,
        QuickCall2Motorola = 4,
        QuickCall2 = 5,
    }

    public enum ScanTXChannel : byte
    {
        Selected = 0,
        Priority = 1,
        LastBusy = 2,
    }
}

namespace BelneLin.Status.AudioPath
{
    /// <summary>
    /// UNKNOWN is -1, not 0. An uninitialized AudioPathType therefore reads as BroadcastCall.
    /// </summary>
    public enum AudioPathType : int
    {
        UNKNOWN = -1,
        BroadcastCall = 0,
        GroupCall = 1,
        PrivateCall = 2,
    }
}

namespace BelneLin.Status.Behavior
{
    public enum SystemBehaviorTypes : int
    {
        Default = 0,
        PersonalChannel = 1,
        SimplexPriority = 2,
    }
}

namespace BelneLin.Status.GPS
{
    using System;

    /// <summary>
    /// The values 0 to 3 combine a regular or enhanced choice with a plain or CSBK choice.
    /// </summary>
    public enum GPSChannel : byte
    {
        Regular = 0,
        Enhanced = 1,
        CSBKRegular = 2,
        CSBKEnhanced = 3,
    }

    /// <summary>
    /// The single bits are 0 to 10 and then 11 to 13 for Timestamp, Datestamp and ActiveSources.
    /// Composite masks: RequiredGps and AllCSBKRegular are both 3 (Latitude | Longitude). Default
    /// is 31, the first five fields. AllGps is 255, bits 0 to 7. AllCSBKEnhanced is 79 = 1 + 2 + 4
    /// + 8 + 64, which adds InfoTime to the first four. AllBeacon is 1792 = 256 + 512 + 1024.
    /// RequiredBeacon is 512 alone.
    /// </summary>
    [Flags]
    public enum GPSFields : ushort
    {
        Latitude = 1,
        Longitude = 2,
        Direction = 4,
        Speed = 8,
        Precision = 16,
        Altitude = 32,
        InfoTime = 64,
        PinState = 128,
        BeaconUuid = 256,
        BeaconMajorMinor = 512,
        BeaconTxPwrRssi = 1024,
        RequiredGps = 3,
        RequiredBeacon = 512,
        Default = 31,
        AllCSBKEnhanced = 79,
        AllCSBKRegular = 3,
        AllBeacon = 1792,
        AllGps = 255,
        Timestamp = 2048,
        Datestamp = 4096,
        ActiveSources = 8192,
    }

    /// <summary>
    /// LRRP is 0 and is therefore the default protocol.
    /// </summary>
    public enum GPSProtocols : byte
    {
        LRRP = 0,
        LIP = 1,
    }
}

namespace BelneLin.Status.RuleFilter
{
    /// <summary>
    /// GroupCall (1) and PrivateCall (2) match AudioPathType, but 0 is AllCall here and
    /// BroadcastCall there.
    /// </summary>
    public enum CallPartyType : int
    {
        AllCall = 0,
        GroupCall = 1,
        PrivateCall = 2,
    }

    /// <summary>
    /// The consecutive values 0 to 5 are not flags, so one value names exactly one criterion.
    /// </summary>
    public enum FilterCriteria : int
    {
        AllowInSystem = 0,
        AllowStoreVoice = 1,
        AllowStoreData = 2,
        AllowCallsFromSubscribers = 3,
        AllowCallsOnGroups = 4,
        AllowCallsToSubscribers = 5,
    }
}
