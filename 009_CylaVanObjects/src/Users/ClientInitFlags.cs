/*
 * Flag bits for client initialisation, one bit per member from 0x0001 to 0x4000; Empty is zero.
 */
using System;

namespace CylaVan.Objects.Users
{
    [Flags]
    public enum ClientInitFlags
    {
        Empty = 0,

        /// <summary>
        /// Members combine by bitwise or, e.g. VoiceMute|InitLoad gives 0x0005; test them with
        /// HasFlag or a mask.
        /// </summary>
        VoiceMute       = 0x0001,
        DispatchersMute = 0x0002,
        InitLoad        = 0x0004,
        Inactive        = 0x0008,
        PrivateCallsMute = 0x0010,
        EnableVideo     = 0x0020,
        Reconnect       = 0x0040,
        AllowConfig = 0x0080,
        AllowCustomLanguage = 0x0100,
        AllowLocationFormat = 0x0200,
        Busy = 0x0400,
        Devices = 0x0800,
        Monitoring = 0x1000,
        Users = 0x2000,
        WebClient = 0x4000,
        /// <summary>
        /// These three aliases reuse existing bits, so HasFlag(MuteDispatchers) equals
        /// HasFlag(DispatchersMute).
        /// </summary>
        MuteDispatchers = DispatchersMute,
        MutePrivateCalls = PrivateCallsMute,
        InternalReconnect = Reconnect,
    }
}
