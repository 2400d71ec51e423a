/*
 * Byte-backed call participant states, numbered Calling zero through Closed six, with Calling the
 * default.
 */
namespace CylaVan.Objects.Voice
{   
    /// <summary>
    /// Состояние участника вызова.
    /// </summary>
    public enum CallStates : byte
    {
        Calling = 0,
        Ringing = 0x01,
        Queued = 0x02,
        Transmit = 0x03,
        Receive = 0x04,
        Hangtime = 0x05,

        Closed = 0x06
    }
}
