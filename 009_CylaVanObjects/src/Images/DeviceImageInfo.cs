/*
 * 64-bit flag layout for a device icon, in bit groups. The low byte holds status overlays, the
 * next byte colour and custom status bits, the third byte the main state, and bits 24–27 the slave
 * state. Extra background bits sit at 21–23 and 28–29. Each group has a mask member, and the names
 * after the groups are aliases of these bits.
 */
using System;

namespace CylaVan.Objects.Images
{
    [Flags]
    public enum DeviceImageInfo : long
    {
        Empty = 0x00,

        /// <summary>
        /// Bits 16–23. The main-state members use bits 16–20 and three backgrounds use 21–23, so
        /// masking with this selects both.
        /// </summary>
        MaskMainIcon = 0x0000000000FF0000,
        MainGps = 0x0000000000010000,
        MainActive = 0x0000000000020000,
        MainDisabled = 0x0000000000040000,
        MainAlarm = 0x0000000000080000,
        MainBeacon = 0x0000000000100000,

        /// <summary>
        /// Bits 8–15; bits 13 and 14 have no member.
        /// </summary>
        MaskReplaceMainIcon = 0x000000000000FF00,
        TaxiOcupped = 0x0000000000000100,
        PaleBlue = 0x0000000000000200,
        Orange = 0x0000000000000400,
        Purple = 0x0000000000000800,
        Sea = 0x0000000000001000,
        CustomStatus = 0x0000000000008000,
        
        
        /// <summary>
        /// Bits 0–7, of which only bits 0–5 are assigned.
        /// </summary>
        MaskStatusesIcon = 0x00000000000000FF,
        AddPolicy = 0x0000000000000001,
        AddLocked = 0x0000000000000002,
        AddKilled = 0x0000000000000004,
        AddLowBattery = 0x0000000000000008,
        AddWarning = 0x0000000000000010,
        AddNotDisturb = 0x0000000000000020,

        /// <summary>
        /// Bits 24–31, which also take in the backgrounds at bits 28 and 29; Slaves selects only
        /// bits 24–27.
        /// </summary>
        MaskSlave = 0xFF000000,
        SlaveDisabled = 0x1000000,
        SlaveActive = 0x2000000,
        SlaveGps = 0x4000000,
        SlaveBeacon = 0x8000000,

        /// <summary>
        /// Further backgrounds of the state group: bits 21-23 and 28-29.
        /// </summary>
        BackgroundPressedProgress = 0x0000000000200000,
        BackgroundOnlineBeaconLost = 0x0000000000400000,
        BackgroundInactiveBeacon = 0x0000000000800000,
        BackgroundInactiveGps = 0x0000000010000000,
        BackgroundInterference = 0x0000000020000000,

        // The names the image vault composes icons with, by group.
        MaskState = MaskMainIcon | BackgroundInactiveGps | BackgroundInterference,
        /// <summary>
        /// From here on, members add no new bits; each equals one above, e.g. Emergency equals
        /// MainAlarm (0x80000).
        /// </summary>
        StateOnlineGps = MainGps,
        StateOnline = MainActive,
        StateDisabled = MainDisabled,
        StateAlarm = MainAlarm,
        StateOnlineBeacon = MainBeacon,
        Active = MainActive,
        ActiveAlwaysDefault = MainActive,
        Radio = MainActive,
        NoLink = MainDisabled,
        Dead = MainDisabled,
        Emergency = MainAlarm,
        /// <summary>
        /// MaskMainImage and Statuses equal the whole 8–15 mask, not a single bit, and Masks equals
        /// the 0–7 overlay mask.
        /// </summary>
        MaskMainImage = MaskReplaceMainIcon,
        Statuses = MaskReplaceMainIcon,
        CustomColor = CustomStatus,
        Masks = MaskStatusesIcon,
        StatusPolicy = AddPolicy,
        StatusLocked = AddLocked,
        StatusLockBroken = AddKilled,
        StatusLowBattery = AddLowBattery,
        StatusWarning = AddWarning,
        StatusNotDisturb = AddNotDisturb,
        /// <summary>
        /// NotLicensed shares the policy bit and HelpRequest the warning bit, so a value cannot
        /// show which of the paired names was meant.
        /// </summary>
        NotLicensed = AddPolicy,
        Locked = AddLocked,
        Killed = AddKilled,
        LowBattery = AddLowBattery,
        HelpRequest = AddWarning,
        NotDisturb = AddNotDisturb,
        /// <summary>
        /// The four slave bits, 0x0F000000, narrower than MaskSlave.
        /// </summary>
        Slaves = SlaveDisabled | SlaveActive | SlaveGps | SlaveBeacon,
        SlaveOffline = SlaveDisabled,
        SlaveOnline = SlaveActive,
        Slave = SlaveActive,
        SlaveRadio = SlaveActive,
        SlaveNoLink = SlaveDisabled,
        SlaveDead = SlaveDisabled,
    }
}
