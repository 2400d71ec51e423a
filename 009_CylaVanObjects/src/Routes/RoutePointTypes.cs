/*
 * Byte-backed route point kinds; WayPoint is obsolete, pointing callers to IsWayPoint.
 */
using System;

namespace CylaVan.Objects.Routes
{
    public enum RoutePointTypes : byte
    {
        Location,
        Beacon,
        MapObject,
        [Obsolete("Use IsWayPoint property instead of PointType")]
        WayPoint
    }
}
