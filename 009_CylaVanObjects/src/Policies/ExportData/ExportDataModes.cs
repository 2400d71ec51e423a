/*
 * Flag bits where Default (0x03) combines Changes and Add but not Update.
 */
using System;

namespace CylaVan.Objects.Policies.ExportData
{
    [Flags]
    public enum ExportDataModes
    {
        Changes = 0x01,
        Add = 0x02,
        Update = 0x04,
        Default = 0x03
    }
}
