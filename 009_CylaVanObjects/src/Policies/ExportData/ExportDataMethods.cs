/*
 * Export targets numbered 0 to 5, with None as the default.
 */
namespace CylaVan.Objects.Policies.ExportData
{
    public enum ExportDataMethods
    {
        None,
        ExportToDatabase,
        ExportToVersaTrans,
        ExportToGoogle,
        ExportToNmea,
        ExportToFile
    }
}
