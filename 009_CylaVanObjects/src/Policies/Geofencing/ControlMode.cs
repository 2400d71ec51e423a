/*
 * Geofencing control modes for beacons, devices, regions and speed, all byte-backed and starting
 * at 1.
 */
using CylaVan.Objects.Profiles;


namespace CylaVan.Objects.Policies.Geofencing
{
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

    /// <summary>
    /// Only region modes have an explicit NoControl member, and it is 1; in none of these enums
    /// does 0 have a name.
    /// </summary>
    public enum RegionControlMode : byte
    {
        NoControl = 1,
        NoEnterAll = 2,
        NoLeaveAll = 3,
        NoEnterEach = 4,
        NoLeaveEach = 5,
        NoChange = 6,
    }

    public enum SpeedControlMode : byte
    {
        Everywhere = 1,
        InsideRegions = 2,
        OutsideRegions = 3
    }
}
