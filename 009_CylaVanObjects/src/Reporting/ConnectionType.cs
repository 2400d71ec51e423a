/*
 * Connection kinds 0 to 2, with WindowsConsole as the default.
 */
namespace CylaVan.Objects.Reporting
{
    public enum ConnectionType
    {
        WindowsConsole,
        WebConsole,
        CustomApplication,
    }
}
