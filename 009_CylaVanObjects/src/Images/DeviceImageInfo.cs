using System;

namespace CylaVan.Objects.Images
{
    /// <summary>
    /// 64-bit flags packed into byte-wide groups; test a group by ANDing with its mask first.
    /// </summary>
    [Flags]
    public enum DeviceImageInfo : long
    {
        Empty = 0x00,

        /// <summary>
        /// Bits 16-23 select the main icon state.
        /// </summary>
        MaskMainIcon = 0x0000000000FF0000,
        MainGps = 0x0000000000010000,
        MainActive = 0x0000000000020000,
        MainDisabled = 0x0000000000040000,
        MainAlarm = 0x0000000000080000,
        MainBeacon = 0x0000000000100000,

        /// <summary>
        /// Bits 8-15 replace the main icon with a coloured or custom variant.
        /// </summary>
        MaskReplaceMainIcon = 0x000000000000FF00,
        TaxiOcupped = 0x0000000000000100,
        PaleBlue = 0x0000000000000200,
        Orange = 0x0000000000000400,
        Purple = 0x0000000000000800,
        Sea = 0x0000000000001000,
        CustomStatus = 0x0000000000008000,
        
        
        /// <summary>
        /// Bits 0-7 add overlay status icons.
        /// </summary>
        MaskStatusesIcon = 0x00000000000000FF,
        AddPolicy = 0x0000000000000001,
        AddLocked = 0x0000000000000002,
        AddKilled = 0x0000000000000004,
        AddLowBattery = 0x0000000000000008,
        AddWarning = 0x0000000000000010,
        AddNotDisturb = 0x0000000000000020,

        /// <summary>
        /// Bits 24-31 describe the slave device. The literal is a uint that fits within long.
        /// </summary>
        MaskSlave = 0xFF000000,
        SlaveDisabled = 0x1000000,
        SlaveActive = 0x2000000,
        SlaveGps = 0x4000000,
        SlaveBeacon = 0x8000000,
    }
}
