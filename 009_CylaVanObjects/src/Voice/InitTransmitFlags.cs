/*
 * Ushort bit flags for starting a transmit, eleven bits from 0x01 to 0x400, with no zero member.
 */
using System;

namespace CylaVan.Objects.Voice
{    
    [Flags]
    public enum InitTransmitFlags : ushort
    {        
        /// <summary>
        /// Combine with bitwise or, e.g. SendTone|Emergency gives 0x09; the default value zero has
        /// no name.
        /// </summary>
        SendTone            = 0x01,
        ErrorInResponse     = 0x02,
        CallbackMode        = 0x04,       // callback request
        Emergency           = 0x08,       // emergency transmit (non-interruptible)
        InitOnly            = 0x10,
        DisableEncryption   = 0x20,
        Preemptive          = 0x40,
        BroadcastMode       = 0x80,
        OpenChannelMode     = 0x100,
        DuplexMode          = 0x200,
        NotInterruptable    = 0x400
    }
}
