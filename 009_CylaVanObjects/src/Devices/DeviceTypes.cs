/*
 * Device families numbered from 0, with Mototrbo as the default.
 */
namespace CylaVan.Objects.Devices
{
    public enum DeviceTypes
    {
        Mototrbo = 0,
        Mobile,
        Wave,
        Transport,
        Teltonika,
        Trunked,
    }
}
