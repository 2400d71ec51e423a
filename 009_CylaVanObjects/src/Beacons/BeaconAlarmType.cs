/*
 * Byte-backed codes for the kinds of alarm a beacon can raise, numbered from one.
 */
using BelneLin;

namespace CylaVan.Objects.Beacons
{
    public enum BeaconAlarmType : byte
    {
        Manual = 1,
        ManDown = 2,
        NoMovement = 3,
        LoneWorker = 4
    }
}
