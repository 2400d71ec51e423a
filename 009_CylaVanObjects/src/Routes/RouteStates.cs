/*
 * Byte-backed route states; Scheduled comes last, so its value is five.
 */
namespace CylaVan.Objects.Routes
{
    public enum RouteStates : byte
    {
        None,
        Assigned,
        Running,
        Suspended,
        Finished,
        Scheduled,
    }
}
