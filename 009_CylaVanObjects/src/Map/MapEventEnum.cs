/*
 * Explicit byte values; Telemetry is 2 and Alarm 1 despite the order in which they are listed.
 */
namespace CylaVan.Objects.Map
{
    public enum MapEventEnum : byte
    {
        Unknown = 0,
        Telemetry = 2,
        Alarm = 1,
        TextMessage = 3
    }
}
