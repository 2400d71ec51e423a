/*
 * Interval units from Minutes (0) to Months (4).
 */
namespace CylaVan.Objects.Policies.SchedulerReport
{
    public enum TypeTimeInterval
    {
        Minutes,
        Hours,
        Days,
        Weeks,
        Months
    }
}
