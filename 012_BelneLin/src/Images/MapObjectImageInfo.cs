/*
 * Bit flags for map object icons; each kind owns one bit, so kinds combine, e.g. House|Camera =
 * 0x81.
 */
using System;

namespace BelneLin.Images
{
    [Flags]
    [Serializable]
    public enum MapObjectImageInfo
    {
        None = 0,
        House = 0x01,
        Point = 0x02,
        Warning = 0x04,
        PoliceDep = 0x08,
        FireDep = 0x10,
        EmergencyDep = 0x20,
        PathPoint = 0x40,
        Camera = 0x80
    }
}
