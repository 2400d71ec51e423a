/*
 * Hour is 0 and Day 1, but Month is set to 3, so 2 is unnamed.
 */
namespace CylaVan.Objects.Policies.ExportData
{
    public enum ExportDataSplitFilePeriod
    {
        Hour = 0,
        Day,
        Month = 3
    }
}
