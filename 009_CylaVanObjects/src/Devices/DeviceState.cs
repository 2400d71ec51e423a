using System;

namespace CylaVan.Objects.Devices
{
    /// <summary>
    /// Bit flags; the values marked server-tracked are excluded from serialization, so clients
    /// never see them set.
    /// </summary>
    [Flags]
    public enum DeviceState
    {
        Active = 0x01,
        GpsActive = 0x02,      // Not Serializable - Only server tracked
        PolicyMode = 0x08,
        Locked = 0x10,
        GpsTrigger = 0x20,     // Not Serializable - Only server tracked
        LockWait = 0x40,
        IBeaconActive = 0x100, // Not serializable - Only server tracked

        Killed = 0x200,
        DisableData = 0x400,
        DisableVoice = 0x800,
        WifiActive = 0x1000,
        Emergency = 0x2000,
        DoNotDisturb = 0x4000,
        LoneWorker = 0x8000,
        GPSDRValid = 0x10000,
        MovementSensorOn = 0x20000,
        Configured = 0x40000,
        ZoneNotify = 0x80000,
        Connected = Active,
        GPSValid = GpsActive,
    }
}
