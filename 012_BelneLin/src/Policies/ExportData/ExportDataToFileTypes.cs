/*
 * File formats for export to file, numbered upward from None = 0.
 */
namespace BelneLin.Policies.ExportData
{
    public enum ExportDataToFileTypes
    {
        None = 0,
        KML,
        TXT
    }
}
