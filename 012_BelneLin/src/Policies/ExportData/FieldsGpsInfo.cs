/*
 * Field identifiers for location export records, numbered from None = 0; Altitude (11) and
 * HardwareBeaconId (12) come after ExportDate.
 */
namespace BelneLin.Policies.ExportData
{
    public enum FieldsGpsInfo
    {
        None = 0,
        Date,
        Latitude,
        Longitude,
        Speed,
        Direction,
        Precision,
        RadioID,
        DeviceID,
        DeviceName,
        ExportDate,
        Altitude,
        HardwareBeaconId,
    }
}
