/*
 * Kinds of exported data; values run from None = 0 through Telemetry = 4.
 */
namespace BelneLin.Policies.ExportData
{
    public enum ExportDataTypes
    {
        None = 0,
        Location,
        DeviceState,
        NotifyMessage,
        Telemetry
    }
}
