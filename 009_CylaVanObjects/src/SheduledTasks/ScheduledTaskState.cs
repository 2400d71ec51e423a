
/*
 * Scheduled task states with explicit values zero through three, Wait being the default.
 */
namespace CylaVan.Objects.SheduledTasks
{
    public enum ScheduledTaskState
    {
        Wait = 0,
        Active = 1,
        Paused = 2,
        Disabled = 3
    }
}
