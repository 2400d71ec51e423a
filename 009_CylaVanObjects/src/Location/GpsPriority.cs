/*
 * Byte values 0 to 2; Device aliases Gps, and BeaconHasPriority aliases Beacon.
 */
namespace CylaVan.Objects.Location
{
    public enum GpsPriority : byte
    {
        Beacon,  
        Gps,
        ExclusiveBeacon,
        Device = Gps,
        BeaconHasPriority = Beacon,
    }
}
