/*
 * Trigger time kinds: OneTime one, Interval two; zero has no name.
 */
namespace CylaVan.Objects.Triggers.Trigger
{
    public enum TimeType
    {
        OneTime = 1,
        Interval,
    }
}
