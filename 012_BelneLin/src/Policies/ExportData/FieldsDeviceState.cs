/*
 * Field identifiers for device-state export records, numbered upward from None = 0.
 */
namespace BelneLin.Policies.ExportData
{
    public enum FieldsDeviceState
    {
        None = 0,
        Date,
        RadioID,
        DeviceID,
        DeviceName,
        ExportDate,
        State
    }
}
