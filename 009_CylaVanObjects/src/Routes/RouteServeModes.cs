/*
 * Byte-backed route serve modes, implicitly numbered zero through three.
 */
namespace CylaVan.Objects.Routes
{
    public enum RouteServeModes : byte
    {
        PointByOrderInTime,
        PointByOrderNoTime,
        PointNoOrder,
        Interactive
    }
}
