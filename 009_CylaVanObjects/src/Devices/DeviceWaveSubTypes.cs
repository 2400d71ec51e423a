/*
 * Two explicit subtype values, 0 and 1, with Wave5000 as the default.
 */
namespace CylaVan.Objects.Devices
{
    public enum DeviceWaveSubTypes
    {
        Wave5000 = 0,
        WaveOnCloud = 1
    }
}
