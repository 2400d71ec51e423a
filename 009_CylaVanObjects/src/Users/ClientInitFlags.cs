using System;

namespace CylaVan.Objects.Users
{
    /// <summary>
    /// Values are single bits and combine; for example VoiceMute with InitLoad is 0x0005.
    /// </summary>
    [Flags]
    public enum ClientInitFlags
    {
        /// <summary>
        /// Empty is zero and means no flags; testing for it with HasFlag always returns true.
        /// </summary>
        Empty = 0,

        VoiceMute       = 0x0001,
        DispatchersMute = 0x0002,
        InitLoad        = 0x0004,
        Inactive        = 0x0008,
        PrivateCallsMute = 0x0010,
        EnableVideo     = 0x0020,
        Reconnect       = 0x0040,
    }
}
