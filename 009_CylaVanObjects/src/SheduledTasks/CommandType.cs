using BelneLin.Common;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Values are explicit so that stored or transmitted commands keep their meaning even if
    /// members are reordered.
    /// </summary>
    public enum CommandType : byte
    {
        None = 0,

        /// <summary>
        /// Send text message to radio or recipient group
        /// </summary>
        SendTextMessage = 1,

        /// <summary>
        /// Send request for telemetry data from radio
        /// </summary>
        SendTelemetry = 2,

        /// <summary>
        /// Send request for location from radio
        /// </summary>
        RequestLocation = 3,

        /// <summary>
        /// Send voice message to channel
        /// </summary>
        SendVoiceMessage = 4,
        /// <summary>
        /// Gaps or duplicates here would break stored tasks; a new command takes the next number,
        /// 14.
        /// </summary>
        SendTone = 5,
        SendMasterIOCommand = 6,
        SendCallAlert = 7,
        SendCustomEvent = 8,
        SendSwiftCommand = 9,        
        SendPushNotification = 10,
        SendMasterIOCommandByState = 11,
        RefreshUserLinkedGroups = 12,
        ActivateTask = 13,

        Empty = None
    }

    /// <summary>
    /// Commands that address radios or groups implement this; RecipientType tells how each entry in
    /// Recipients is to be read.
    /// </summary>
    public interface IRecipientCommand
    {
        CommandType CommandType { get; }
        ObjectType RecipientType { get; set; }
        /// <summary>
        /// Only a getter is exposed, so callers change the contents of the list rather than replace
        /// it.
        /// </summary>
        System.Collections.Generic.List<RecipientInfo> Recipients { get; }
    }
}
