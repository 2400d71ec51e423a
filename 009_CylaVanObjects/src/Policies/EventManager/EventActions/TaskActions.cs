/*
 * Byte values 0 to 3; the default, 0, is Disable.
 */
namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public enum TaskActions : byte
    {
        Disable,
        Enable,
        Toggle,
        Execute
    }
}
