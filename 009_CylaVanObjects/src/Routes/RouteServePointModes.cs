/*
 * Byte-backed route point serve modes, numbered Arrive zero through Condition two.
 */
namespace CylaVan.Objects.Routes
{
    public enum RouteServePointModes : byte
    {
        Arrive,
        Manual,
        Condition
    }
}
