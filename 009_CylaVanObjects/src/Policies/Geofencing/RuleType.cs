/*
 * Byte rule kinds 1 to 4; 0 has no name.
 */
using CylaVan.Objects.Profiles;

namespace CylaVan.Objects.Policies.Geofencing
{
    public enum RuleType : byte
    {
        MapRegion = 1,
        Beacon = 2,
        Device = 3,
        LoneWorker = 4,
    }
}
