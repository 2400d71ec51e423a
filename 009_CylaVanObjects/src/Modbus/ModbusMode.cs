/*
 * Modes numbered from 1, so 0 has no name; Master is 2.
 */
using CylaVan.Objects.Profiles;

namespace CylaVan.Objects.Modbus
{
    public enum ModbusMode
    {
        Slave = 1,
        Master
    }
}
