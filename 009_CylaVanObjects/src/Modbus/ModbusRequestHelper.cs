/*
 * Maps a Modbus table to the largest quantity one read request may ask for: 125 for the word-sized
 * register tables and 2000 for the bit-sized coil and discrete-input tables.
 */
using System;

namespace CylaVan.Objects.Modbus
{
    public static class ModbusRequestHelper
    {
        /// <summary>
        /// Gets the maximum address length.
        /// </summary>
        public static ushort GetMaxAddressLength(ModbusTable table)
        {
            // Any other table value throws instead of falling back to a default limit.
            switch (table)
            {
                case ModbusTable.InputRegisters:
                case ModbusTable.HoldingRegisters:
                    return 125;

                case ModbusTable.DiscreteInputs:
                case ModbusTable.Coils:
                    return 2000;

                default: throw new ArgumentOutOfRangeException(nameof(table), table, null);
            }
        }
    }
}
