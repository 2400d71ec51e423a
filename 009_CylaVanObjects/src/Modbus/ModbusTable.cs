/*
 * Byte codes 1 to 4 for the four Modbus data tables; 0 has no name.
 */
namespace CylaVan.Objects.Modbus
{
    public enum ModbusTable : byte
    {
        DiscreteInputs = 1,
        Coils,
        InputRegisters,
        HoldingRegisters
    }
}
