/*
 * Declares shared enums and one interface for event actions. Each action class reports its kind
 * through an ActionType value, email actions store an AttachmentBehavior, and IActionRecipients
 * describes a recipient set as radio id and group id lists plus a sender flag.
 */
namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    /// <summary>
    /// Byte-backed, with values 1 through 47; zero has no name.
    /// </summary>
    public enum ActionType : byte
    {
        TextMessage=1,
        Alarm=2,
        RequestLocation=3,
        Telemetry=4,
        VoiceMessage=5,
        Email=6,
        JobTicket=7,
        Notification=8,
        Sms=9,
        Crosspatch=10,
        TextToSpeech=11,
        Route=12,
        RemoteMonitor = 13,
        PrivateCall = 14,
        TagMgmtEmgcy = 15,
        TagMgmtSup = 16,
        LockRadio = 17,
        LogicalGroup = 18,
        Modbus = 19,
        Timer = 20,
        Delay = 21,
        VirtualModbus = 22,
        CreateMapObject = 23,
        DeleteMapObject = 24,
        SwiftEvent = 25,
        Scada = 26,
        SetGpsProfile = 27,
        ChangeMapObject = 28,
        ExternalConnection = 29,
        PhoneCallEstablishment = 30,
        LoneWorker = 31,
        UserActivity = 32,
        GeofencingRule = 33,
        ChangeBeacon = 34,
        OpenCameraInWindow = 35,
        EventManagerRule = 36,
        TaskManagerTask = 37,
        RequestToTalk = 38,
        PushNotification = 39,
        ShowImage = 40,
        SwiftAgentTelemetry = 41,
        EscalationAlarm = 42,
        DynamicRegroup = 43,
        LinkDevices = 44,
        UnlinkDevices = 45,
        DeviceGroup = 46,
        CheckPresence = 47,
    }

    /// <summary>
    /// EventActionEmail casts this to a byte when writing and reads it back only from version 3
    /// streams.
    /// </summary>
    public enum AttachmentBehavior
    {
        None = 0, 
        SendWhenAllDone = 1, 
        SendEveryAttach = 2
    }

    public interface IActionRecipients
    {
        System.Collections.Generic.List<int> RadioRecipients { get; }
        System.Collections.Generic.List<int> RadioGroupsRecipients { get;  }
        bool SenderAsRecipient { get; }
    }

    /// <summary>
    /// Only TextMessage is set explicitly, so Voice through Sms take 1 to 5.
    /// </summary>
    public enum EscalationNotificationType
    {
        TextMessage = 0,
        Voice,
        Email,
        Telemetry,
        Pause,
        Sms,
    }

    /// <summary>
    /// Implicit values run from Disable = 0 to Execute = 3.
    /// </summary>
    public enum TaskActions : byte
    {
        Disable,
        Enable,
        Toggle,
        Execute
    }
}
