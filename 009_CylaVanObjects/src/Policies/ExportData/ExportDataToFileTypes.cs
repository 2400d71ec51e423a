/*
 * File formats numbered 0 to 2, with None as the default.
 */
namespace CylaVan.Objects.Policies.ExportData
{
    public enum ExportDataToFileTypes
    {
        None,
        KML,
        TXT
    }
}
