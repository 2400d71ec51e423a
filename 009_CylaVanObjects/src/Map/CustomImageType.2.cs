/*
 * Byte values 1 and 2; the lower-case names are aliases of the same two.
 */
using CylaVan.Objects.Profiles;


namespace CylaVan.Objects.Map
{
    public enum CustomImageType : byte
    {
        MapObject = 1,
        Radio,
        customMapObjects = MapObject,
        customDeviceImages = Radio
    }
}
