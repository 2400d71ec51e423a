/*
 * Byte-sized device state flags. Disabled, Online, HasGPSInfo and Beacon reuse existing bits, and
 * bit 0x10 has no member.
 */
using System;

namespace CylaVan.Objects.Devices
{
    [Serializable]
    [Flags]
    public enum UIDeviceState : byte
    {
        OnlineGps = 0x1,
        OnlineNoGps = 0x2,
        Offline = 0x4,
        OnlineBeaconDetected = 0x8,
        Disabled = Offline,
        Dead = 0x20,
        Radio = 0x40,
        Online = OnlineGps,
        HasGPSInfo = OnlineGps,
        Beacon = OnlineBeaconDetected
    }
}
