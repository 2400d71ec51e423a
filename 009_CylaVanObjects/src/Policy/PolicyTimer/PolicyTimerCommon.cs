/*
 * Timer action and state enums. EventActionTimer stores PolicyTimerAction as an int, from Start =
 * 0 to Reset = 3.
 */
namespace CylaVan.Objects.Policy.PolicyTimer
{
    public enum PolicyTimerAction
    {
        Start,
        Stop,
        Pause,
        Reset
    }

    public enum PolicyTimerState
    {
        Idle,
        Started,
        StoppedByDispatcher,
        StoppedByDevice,
        StoppedBySystem,
        TimeElapsed,
        Paused
    }
}
