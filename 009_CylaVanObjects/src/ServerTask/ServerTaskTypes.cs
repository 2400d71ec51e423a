/*
 * Server task kinds in a ushort; None is 65535, the type's maximum, not zero.
 */
namespace CylaVan.Objects.ServerTask
{
    public enum ServerTaskTypes : ushort
    {
        Unknown,
        TextMessage,
        DynamicRegrouping,
        None = 65535
    }
}
