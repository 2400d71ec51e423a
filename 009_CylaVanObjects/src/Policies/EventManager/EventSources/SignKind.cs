/*
 * Explicit sign event kinds 1 to 3; 0 has no name.
 */
namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public enum SignKind
    {
        SignIn = 1,

        SignOut = 2,

        FailedSignIn = 3
    }
}
