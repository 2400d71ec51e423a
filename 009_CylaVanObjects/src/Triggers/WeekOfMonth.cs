/*
 * Weeks of a month with Last at zero, so First through Fourth equal their ordinals.
 */
namespace CylaVan.Objects.Triggers
{
    public enum WeekOfMonth
    {
        Last,
        First, 
        Second, 
        Third, 
        Fourth
    }
}
