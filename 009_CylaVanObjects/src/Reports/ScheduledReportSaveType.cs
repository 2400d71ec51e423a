/*
 * Lists the two formats a scheduled report can be saved in.
 */
namespace CylaVan.Objects.Reports
{
    public enum ScheduledReportSaveType
    {
        Pdf,
        Excel,
    }
}
