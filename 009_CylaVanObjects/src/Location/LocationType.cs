/*
 * Flag bits, so a location can be marked Gps, Beacon or both (0x03).
 */
using System;

namespace CylaVan.Objects.Location
{
    [Flags]
    public enum LocationType
    {
        Gps = 0x01,
        Beacon = 0x02
    }
}
