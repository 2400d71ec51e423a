/*
 * Export destinations; None is 0 and the others number upward from 1.
 */
namespace BelneLin.Policies.ExportData
{
    public enum ExportDataMethods
    {
        None = 0,
        ExportToDatabase,
        ExportToVersaTrans,
        ExportToGoogle,
        ExportToNmea,
        ExportToFile
    }
}
