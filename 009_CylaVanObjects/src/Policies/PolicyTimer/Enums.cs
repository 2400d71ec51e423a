/*
 * Timer states from Idle at 0 through the three stop reasons and TimeElapsed to Paused at 6, plus
 * four timer actions numbered 0 to 3.
 */
namespace CylaVan.Objects.Policies.PolicyTimer
{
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

    public enum PolicyTimerAction
    {
        Start,
        Stop,
        Pause,
        Reset
    }
}
