/*
 * SCADA value types, None zero, then ten types numbered Boolean one through String ten.
 */
using System;

namespace CylaVan.Objects.SCADA
{
    public enum ScadaValueType
    {
        None,
        Boolean,
        Int16,
        UInt16,
        Int32,
        UInt32,
        Int64,
        UInt64,
        Float,
        Double,
        String
    }
}
