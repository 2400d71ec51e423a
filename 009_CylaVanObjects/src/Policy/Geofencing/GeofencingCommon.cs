/*
 * Declares byte-backed enums for geofencing rules: the rule kind, control modes for regions,
 * beacons and devices, and where speed is checked. All values start at 1.
 */
namespace CylaVan.Objects.Policy.Geofencing
{

    public enum RuleType : byte
    {
        MapRegion = 1,
        Beacon = 2,
        Device = 3,
        LoneWorker = 4
    }

    public enum RegionControlMode : byte
    {
        NoControl = 1,
        NoEnterAll = 2,
        NoLeaveAll = 3,
        NoEnterEach = 4,
        NoLeaveEach = 5,
        NoChange = 6
    }

    /// <summary>
    /// Has the same values as DeviceControlMode.
    /// </summary>
    public enum BeaconControlMode : byte
    {
        NoEnterAll = 1,
        NoLeaveAll = 2
    }

    public enum DeviceControlMode : byte
    {
        NoEnterAll = 1,
        NoLeaveAll = 2
    }

    public enum SpeedControlMode : byte
    {
        Everywhere = 1,
        InsideRegions = 2,
        OutsideRegions = 3
    }
}
