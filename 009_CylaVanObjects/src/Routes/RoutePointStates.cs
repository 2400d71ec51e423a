/*
 * Byte-backed route point states; None is zero and the default.
 */
namespace CylaVan.Objects.Routes
{
    public enum RoutePointStates : byte
    {
        None,
        ServedOk,
        NotServed,
        Alarm
    }
}
