/*
 * Explicit size codes 0 to 3, from Bit through Byte and Word to Dword.
 */
using System;

namespace CylaVan.Objects.Modbus
{
    public enum ModbusDataTypeLite
    {
        Bit = 0,
        Byte = 1,
        Word = 2,
        Dword = 3
    }
}
