/*
 * Declares the options of a data export: modes, target methods, file types, data types, file split
 * period, and the fields of each exported record kind.
 */
using System;

namespace CylaVan.Objects.Policy.ExportData
{
    /// <summary>
    /// As flags, Changes = 1, Add = 2 and Update = 4. Default = 3 combines Changes and Add without
    /// Update.
    /// </summary>
    [Flags]
    public enum ExportDataModes
    {
        Add = 2,
        Update = 4,
        Changes = 1,
        Default = 3
    }

    public enum ExportDataMethods
    {
        None = 0,
        ExportToDatabase = 1,
        ExportToVersaTrans = 2,
        ExportToGoogle = 3,
        ExportToNmea = 4,
        ExportToFile = 5
    }

    /// <summary>
    /// Implicit values: None 0, KML 1, TXT 2.
    /// </summary>
    public enum ExportDataToFileTypes
    {
        None, KML, TXT
    }

    public enum ExportDataTypes
    {
        None = 0,
        Location = 1,
        DeviceState = 2,
        NotifyMessage = 3,
        Telemetry = 4
    }

    /// <summary>
    /// Hour takes 0 implicitly, and there is no value 2 between Day = 1 and Month = 3.
    /// </summary>
    public enum ExportDataSplitFilePeriod
    {
        Hour,
        Day = 1,
        Month = 3
    }

    public enum FieldsGpsInfo
    {
        None = 0,
        Date = 1,
        Latitude = 2,
        Longitude = 3,
        Speed = 4,
        Direction = 5,
        Precision = 6,
        RadioID = 7,
        DeviceID = 8,
        DeviceName = 9,
        ExportDate = 10,
        Altitude = 11,
        HardwareBeaconId = 12
    }

    public enum FieldsDeviceState
    {
        None = 0,
        Date = 1,
        RadioID = 2,
        DeviceID = 3,
        DeviceName = 4,
        ExportDate = 5,
        State = 6
    }

    public enum FieldsNotifyMessage
    {
        None = 0,
        Date = 1,
        Sender = 2,
        Recipient = 3,
        Text = 4,
        MasterStation = 5,
        ExportDate = 6,
        Type = 7
    }
}
