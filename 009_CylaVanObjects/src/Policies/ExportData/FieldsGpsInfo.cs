/*
 * Column selectors for exporting device state, location and notify message records. Each enum
 * starts with None at 0, so shared names do not line up: RadioID is 2 in FieldsDeviceState but 7
 * in FieldsGpsInfo.
 */
using CylaVan.Objects.Location;
using CylaVan.Objects.Map;
using BelneLin.Common;

namespace CylaVan.Objects.Policies.ExportData
{
    public enum FieldsDeviceState
    {
        None,
        Date,
        RadioID,
        DeviceID,
        DeviceName,
        ExportDate,
        State
    }

    public enum FieldsGpsInfo
    {
        None,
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
        HardwareBeaconId
    }

    public enum FieldsNotifyMessage
    {
        None,
        Date,
        Sender,
        Recipient,
        Text,
        MasterStation,
        ExportDate,
        Type
    }
}
