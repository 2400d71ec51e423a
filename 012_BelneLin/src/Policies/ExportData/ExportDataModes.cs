/*
 * Default equals Changes|Add (0x01|0x02 = 0x03); Update stays off unless set.
 */
using System;

namespace BelneLin.Policies.ExportData
{
    [Flags]
    public enum ExportDataModes
    {
        Changes = 0x01,
        Add = 0x02,
        Update = 0x04,
        Default = 0x03
    }
    public enum ExportDataSplitFilePeriod
    {
        Hour = 0,
        Day,
        /// <summary>
        /// Day takes 1 implicitly; Month is fixed at 3, so 2 has no member.
        /// </summary>
        Month = 3
    }
}
