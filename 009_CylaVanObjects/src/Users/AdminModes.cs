/*
 * Holds admin modes, where Write aliases Full's zero, and role types.
 */
namespace CylaVan.Objects.Users
{
    public enum AdminModes
    {
        Full,
        Read,
        Assign,
        Write = Full
    }

    public enum RoleTypes
    {
        None,
        Dispatch,
        Admin,
        Access
    }
}
