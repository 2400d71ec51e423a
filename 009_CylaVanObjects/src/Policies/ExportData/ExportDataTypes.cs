/*
 * Exportable data kinds 0 to 4, with None as the default.
 */
namespace CylaVan.Objects.Policies.ExportData
{
    public enum ExportDataTypes
    {
        None,
        Location,
        DeviceState,
        NotifyMessage,
        Telemetry
    }
}
