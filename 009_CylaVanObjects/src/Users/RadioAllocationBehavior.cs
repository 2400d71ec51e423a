/*
 * Radio allocation behaviours numbered one to three; zero has no member.
 */
namespace CylaVan.Objects.Users
{
    public enum RadioAllocationBehavior
    {
        Default = 1,
        AmazonBehavior = 2,
        OverwriteAllocationHistory = 3,
    }
}
