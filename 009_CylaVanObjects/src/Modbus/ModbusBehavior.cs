/*
 * Byte-sized modes numbered 0 to 3, with Custom as the default.
 */
namespace CylaVan.Objects.Modbus
{
    public enum ModbusBehavior : byte
    {
        Custom,
        BeaconAlarms,
        RegionAlarms,
        RadioAlarms
    }
}
