/*
 * Commands for a policy timer, with explicit values 0 to 3.
 */
namespace BelneLin.Policies.PolicyTimer
{
    public enum PolicyTimerAction
    {
        Start = 0,
        Stop = 1,
        Pause = 2,
        Reset = 3
    }
}
