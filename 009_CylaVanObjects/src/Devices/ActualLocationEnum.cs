/*
 * Location sources with None as the zero default, then Gps, Beacon, PrevBeacon and Region.
 */
namespace CylaVan.Objects.Devices
{
    public enum ActualLocationEnum
    {
        None,
        Gps,
        Beacon,
        PrevBeacon,
        Region
    }
}
