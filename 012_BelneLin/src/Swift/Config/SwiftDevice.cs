/*
 * Declares byte- and int-backed codes for Swift devices: position element bits, mixed-data report
 * modes, multitask steps, input and output pin masks, display text regions, and global variable
 * indices. GPSElements packs the position bits and the report-mode values into one byte. The
 * variable enums share index numbers where their names match.
 */
namespace BelneLin.Swift.Config
{
    using System;

    /// <summary>
    /// GPS_ELEMENT_2D is 0, so 2D means that no other bit is set. Enum.HasFlag(GPS_ELEMENT_2D)
    /// returns true for every value, so test for 2D with value == 0 instead.
    /// </summary>
    [Flags]
    public enum PositionElements : byte
    {
        GPS_ELEMENT_2D = 0,
        GPS_ELEMENT_3D = 8,
        GPS_ELEMENT_CONLEVEL = 4,
        GPS_ELEMENT_SPEED_DIRECT = 2,
        GPS_ELEMENT_RADIUS = 1,
    }

    /// <summary>
    /// REVERT is 128 (bit 7). NOREVERT is 192 = 128 | 64, so it also contains the REVERT bit.
    /// Distinguish the two by comparing the whole value.
    /// </summary>
    public enum TriggerFeature : byte
    {
        MIXEDDATA_REPORT_STOPPED = 0,
        MIXEDDATA_REPORT_NOREVERT = 192,
        MIXEDDATA_REPORT_REVERT = 128,
    }
}

namespace BelneLin.Swift.Data
{
    using System;

    /// <summary>
    /// The low bits 1, 2, 4 and 8 hold position elements, and the top bits hold the report modes
    /// 128 and 192 from TriggerFeature. PosSpeedDirAlt is 8 | 2 = 10. DateTime equals
    /// MIXEDDATA_REPORT_REVERT (128).
    /// </summary>
    [Flags]
    public enum GPSElements : byte
    {
        GPS_ELEMENT_2D = 0,
        GPS_ELEMENT_3D = 8,
        GPS_ELEMENT_CONLEVEL = 4,
        GPS_ELEMENT_SPEED_DIRECT = 2,
        GPS_ELEMENT_RADIUS = 1,
        MIXEDDATA_REPORT_NOREVERT = 192,
        MIXEDDATA_REPORT_REVERT = 128,
        /// <summary>
        /// Names of the report defaults: a basic 2D fix, 3D with speed and direction, and the
        /// dated (reverting) mixed-data report.
        /// </summary>
        PosBasic = GPS_ELEMENT_2D,
        PosSpeedDirAlt = GPS_ELEMENT_3D | GPS_ELEMENT_SPEED_DIRECT,
        DateTime = MIXEDDATA_REPORT_REVERT,
    }

    /// <summary>
    /// Stopped is 0 and the steps are numbered 1 to 8.
    /// </summary>
    public enum MultiTaskState : uint
    {
        Stopped = 0u,
        Step1 = 1u,
        Step2 = 2u,
        Step3 = 3u,
        Step4 = 4u,
        Step5 = 5u,
        Step6 = 6u,
        Step7 = 7u,
        Step8 = 8u,
    }

    /// <summary>
    /// Pin12V is bit 0, PinN is 1 &lt;&lt; N for N from 1 to 12, and PinIgn is bit 13. For example,
    /// Pin5 = 1 &lt;&lt; 5 = 32. Ignition and START_PIN equal PinIgn (8192), and PRI_CABLE equals
    /// Pin12V.
    /// </summary>
    [Flags]
    public enum SwiftInputPins : int
    {
        Unknown = 0,
        Pin12V = 1,
        Pin1 = 2,
        Pin2 = 4,
        Pin3 = 8,
        Pin4 = 16,
        Pin5 = 32,
        Pin6 = 64,
        Pin7 = 128,
        Pin8 = 256,
        Pin9 = 512,
        Pin10 = 1024,
        Pin11 = 2048,
        Pin12 = 4096,
        PinIgn = 8192,
        PRI_CABLE = Pin12V,
        Input1 = Pin1,
        Ignition = PinIgn,
        START_PIN = PinIgn,
    }

    /// <summary>
    /// OutputHighZ is 0, meaning no bits are set. Pout10 to Pout15 are 1 &lt;&lt; (N - 10), so
    /// Pout13 = 1 &lt;&lt; 3 = 8. PoutSwb is bit 6 (64), with two aliases of the same value.
    /// </summary>
    [Flags]
    public enum SwiftOutputPins : uint
    {
        OutputHighZ = 0u,
        Pout10 = 1u,
        Pout11 = 2u,
        Pout12 = 4u,
        Pout13 = 8u,
        Pout14 = 16u,
        Pout15 = 32u,
        PoutSwb = 64u,
        Switchable = PoutSwb,
        SWITCHABLE_VOLTAGE = PoutSwb,
    }

    public enum TDisplayTextRegion : byte
    {
        OverlayText = 0,
        Region1 = 1,
        Region2 = 2,
        Region3 = 3,
        Region4 = 4,
        Region5 = 5,
        Region6 = 6,
    }

    /// <summary>
    /// Indices 0 to 7 and 22 to 24 match TGlobalVariable, so a cast by value between the two keeps
    /// the name for these entries.
    /// </summary>
    public enum TGlobalRWVariable : byte
    {
        Odometer1 = 0,
        Odometer2 = 1,
        TimerCounter1 = 2,
        TimerCounter2 = 3,
        UserVariable1 = 4,
        UserVariable2 = 5,
        UserVariable3 = 6,
        UserVariable4 = 7,
        TxBufOffset = 22,
        RxBufOffset = 23,
        UserDataBufOffset = 24,
    }

    /// <summary>
    /// Indices 25 to 63, 70 to 104 and everything above 106 have no name. The three stream-offset
    /// names are aliases of the buffer offsets 22 to 24.
    /// </summary>
    public enum TGlobalVariable : byte
    {
        Odometer1 = 0,
        Odometer2 = 1,
        TimerCounter1 = 2,
        TimerCounter2 = 3,
        UserVariable1 = 4,
        UserVariable2 = 5,
        UserVariable3 = 6,
        UserVariable4 = 7,
        CurRegionFlags = 8,
        CurInputPinsFlags = 9,
        CurOutputPinsFlags = 10,
        SystemTimerCounter = 11,
        AccelerationX = 12,
        AccelerationY = 13,
        AccelerationZ = 14,
        SqrAcceleration = 15,
        SqrDeltaAcceleration = 16,
        PeakSqrAcceleration = 17,
        LastActiveRadio = 18,
        LastRssiLevel = 19,
        RxRemoteAddress = 20,
        RxRemotePort = 21,
        TxBufOffset = 22,
        RxBufOffset = 23,
        UserDataBufOffset = 24,
        TxStreamOffset = TxBufOffset,
        RxStreamOffset = RxBufOffset,
        UserStreamOffset = UserDataBufOffset,
        GpsStatus = 64,
        Speed = 65,
        Direction = 66,
        InfoTimeElement = 67,
        LatitudeElement = 68,
        LongitudeElement = 69,
        RxDataSource = 105,
        RxDataLength = 106,
    }

    /// <summary>
    /// The values 4 to 7 match the UserVariable entries of TGlobalVariable and TGlobalRWVariable.
    /// </summary>
    public enum TUserVariable : byte
    {
        UserVariable1 = 4,
        UserVariable2 = 5,
        UserVariable3 = 6,
        UserVariable4 = 7,
    }
}
