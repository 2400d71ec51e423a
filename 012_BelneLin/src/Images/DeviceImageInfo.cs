using System;

namespace BelneLin.Images
{
    /// <summary>
    /// Packs three icon groups into one long: main icon in bits 16-23, replacement icon in bits
    /// 8-15, status badges in bits 0-7.
    /// </summary>
    [Flags]
    public enum DeviceImageInfo : long
    {
        // пустой маркер информации (по умолчанию)
        Empty = 0x0L,

        // маска
        MaskMainIcon = 0xFF0000L,

        // иконки (главные)
        MainGps = 0x010000L,
        /// <summary>
        /// Main icons are separate bits inside MaskMainIcon; the icon is read with (value &amp;
        /// MaskMainIcon).
        /// </summary>
        MainActive = 0x020000L,
        MainDisabled = 0x040000L,
        MainAlarm = 0x080000L,
        MainBeacon = 0x100000L,

        // маска (доп. иконки)
        MaskReplaceMainIcon = 0xFF00L,
        // иконки (другие)
        TaxiOcupped = 0x0100L,
        /// <summary>
        /// Replacement icons lie inside MaskReplaceMainIcon (0xFF00), apart from the main icon
        /// byte.
        /// </summary>
        PaleBlue = 0x0200L,
        Orange = 0x0400L,
        Purple = 0x0800L,
        Sea = 0x1000L,

        // кастомные
        CustomStatus = 0x8000L,

        /// <summary>
        /// Status badges are separate bits in the low byte, so several can be set at once, e.g.
        /// AddLocked | AddLowBattery = 0x0A.
        /// </summary>
        MaskStatusesIcon = 0xFFL,
        // иконки (статусов)
        AddPolicy = 0x01L,
        AddLocked = 0x02L,
        AddKilled = 0x04L,
        AddLowBattery = 0x08L
    }
}
