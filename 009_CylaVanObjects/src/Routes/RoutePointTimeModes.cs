/*
 * Byte-backed choice of route point time mode, Absolute being zero.
 */
namespace CylaVan.Objects.Routes
{
    public enum RoutePointTimeModes : byte
    {
        Absolute,
        FromRouteStart
    }
}
