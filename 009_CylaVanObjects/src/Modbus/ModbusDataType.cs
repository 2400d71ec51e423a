using System;
using CylaVan.Objects.Profiles;

namespace CylaVan.Objects.Modbus
{
    /// <summary>
    /// Starts at 1; Boolean is a single bit, the other types take one or two 16-bit registers.
    /// </summary>
    public enum ModbusDataType
    {
        Boolean = 1, //Bit; 0 or 1.
        Int16,       //Integer; 16 bit; -32,768 to 32,767.
        UInt16,      //Integer; 16 bit; 0 to 65,535.
        Int32,       //Integer; 32 bit; -2,147,483,648 to 2,147,483,647.
        UInt32,      //Integer; 32 bit; 0 to 4,294,967,295.
        Float       //Real; 32 bit; -3.402823e +38 to 3.402823e +38.
    }
}
