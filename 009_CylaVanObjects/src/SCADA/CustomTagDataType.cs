/*
 * Data types for custom tags, None being zero, then four concrete types.
 */
using System;

namespace CylaVan.Objects.SCADA
{
    public enum CustomTagDataType
    {
        None,
        Boolean,
        Int32,
        Double,
        String
    }
}
