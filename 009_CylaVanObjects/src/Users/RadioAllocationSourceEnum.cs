/*
 * Radio allocation sources with explicit values, Unknown zero through Server three.
 */
namespace CylaVan.Objects.Users
{
    public enum RadioAllocationSourceEnum
    {
        Unknown = 0,
        RadioUser = 1,
        Dispatcher = 2,
        Server = 3
    }
}
