/*
 * Time interval units, from Minutes = 0 through Months = 4.
 */
namespace CylaVan.Objects.Policy.SchedulerReport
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
