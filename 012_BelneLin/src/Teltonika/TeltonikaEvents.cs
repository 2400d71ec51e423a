/*
 * Maps telemetry event names to fixed integer IDs that are neither contiguous nor in numeric
 * order; for example, ExternalVoltage is 66 and ExtendedExternalVoltage is 800. None is 0, so it
 * is also the enum's default value.
 */
using System.Linq;

namespace BelneLin.Teltonika
{
    /// <summary>
    /// Event numbers from:
    /// https://wiki.teltonika-gps.com/view/FM_AVL_IDs
    /// </summary>
    public enum TeltonikaEvents
    {
        None = 0,
        Ignition = 239,
        Movement = 240,
        DataMode = 80,
        GsmSignal = 21,
        SleepMode = 200,
        GnssStatus = 69,
        GnssPdop = 181,
        GnssHdop = 182,
        Speed = 24,
        GsmCellId = 205,
        GsmAreaCode = 206,
        BatteryVoltage = 67,
        BatteryCurrent = 68,
        BatteryLevel = 113,
        ExternalVoltage = 66,
        ExtendedExternalVoltage = 800,
        ActiveGsmOperator = 241,
        ManDown = 242,
        Alarm = 236,
        TripOdometer = 199,
        TotalOdometer = 16,
        ChargerConnected = 116,
        MovementEvent = 310,//EVENT_GENERATION_REASON_MOVEMENT
        BeaconIds = 385,
        LastKnownPosition = 386,
        Power = 390,
    }
}
