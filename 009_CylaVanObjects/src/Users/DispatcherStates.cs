/*
 * Dispatcher states, Active being zero and therefore the default.
 */
namespace CylaVan.Objects.Users
{
    public enum DispatcherStates
    {
        Active,
        NotDisturb,
        Busy,
    }
}
