/*
 * Source selectors for GPS, JTS, TLM and TMS, each with a "No" member at 0, plus the slave
 * location mode source and priority settings.
 */
namespace CylaVan.Objects.Devices
{
    public enum GPSType
    {
        NoGPS = 0,
        Motorola,
        ExtendedDevice,
        Teltonika
    }

    public enum JTSType
    {
        NoJTS = 0,
        Motorola,
        TextMessages,
        ExtendedDevice
    }

    public enum TLMType
    {
        NoTLM = 0,
        Motorola,
        ExtendedDevice
    }

    public enum TMSType
    {
        NoTMS = 0,
        Motorola,
        ExtendedDevice
    }

    public enum SlaveLocationModeSource
    {
        Master = 0,
        Slave = 1
    }

    /// <summary>
    /// Unlike SlaveLocationModeSource, the zero value here is Both, not Master.
    /// </summary>
    public enum SlaveLocationPriority
    {
        Both = 0,
        Slave = 1,
        Master = 2
    }
}
