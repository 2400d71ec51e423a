/*
 * Grouping choice: 0 groups by device, 1 by radio user.
 */
namespace CylaVan.Objects.Reporting
{
    public enum RadioAllocationReportGrouping
    {
        ByDevice = 0,
        ByRadioUser = 1,
    }
}
