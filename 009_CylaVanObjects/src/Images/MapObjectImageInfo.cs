/*
 * Flag values for map object icons, one bit each from 0x1 to 0x80; Police, Fire and Emergency
 * alias the three department bits.
 */
using System;

namespace CylaVan.Objects.Images
{
    [Serializable, Flags]
    public enum MapObjectImageInfo
    {
        None = 0,
        House = 0x0001,
        Point = 0x0002,
        Warning = 0x0004,
        PoliceDep = 0x0008,
        FireDep = 0x0010,
        EmergencyDep = 0x0020,
        PathPoint = 0x0040,
        Camera = 0x0080,
        Police = PoliceDep,
        Fire = FireDep,
        Emergency = EmergencyDep

    }
}
