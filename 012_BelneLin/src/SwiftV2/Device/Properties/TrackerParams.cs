/*
 * Holds a tracker's reporting and pin-event settings and converts them to and from a fixed 60-byte
 * little-endian block. The constructor reads the block field by field into ReportParams, the
 * target radio and GSM endpoints, PioParams and the output pin state, scaling some fields on the
 * way in. RenderParameters writes the same fields in the same order with the inverse scaling. The
 * two must stay in step field for field, or a rendered block parses back shifted. The
 * IDataErrorInfo indexer lets a bound editor check the GSM IP text and both ports.
 */
using System.ComponentModel;
using System.IO;
using System.Text;
using BelneLin.Common;
using BelneLin.Network;
using BelneLin.Swift;
using BelneLin.Swift.Data;
using BelneLin.SwiftV2.Messages.GetSet;
using System.Net;

namespace BelneLin.SwiftV2.Device.Properties
{
    public class TrackerParams : IDataErrorInfo
    {
        public TrackerParams()
        {
        }

        /// <summary>
        /// Layout: ten 16-bit report words (20 bytes), then the radio address and the IPv4 value (4
        /// bytes each), two 16-bit ports, twelve 16-bit pin masks, the output state and a filler
        /// word, 60 bytes in all. On return, offset points just past the block.
        /// </summary>
        public TrackerParams(byte[] data, ref int offset)
        {

            // Both objects are created before any field is filled. The parameterless constructor
            // leaves them null.
            ReportParams = new ReportParams(ReportParamsAction.Present);
            PioParams = new PioParams(ActionMask.ACTION_SET_MASK);


            ushort reportParams0 = Formatter.ReadLeUInt16(data, ref offset);
            // The first word holds GPSElements split in two. The high byte carries its low nibble,
            // the low byte's top nibble carries its high nibble, and the low byte's bottom nibble
            // is ignored. For example, 0x0535 gives 0x05 | 0x30 = 0x35.
            ReportParams.GPSElements = (GPSElements)(byte)((reportParams0 >> 8) | (reportParams0 & 0xF0));
            ReportParams.ReportPeriod = Formatter.ReadLeUInt16(data, ref offset);
            // Distance fields are divided by 13 with integer division, so a raw 260 reads as 20,
            // and so does a raw 270. RenderParameters multiplies back and writes 260.
            ReportParams.MinDeltaPosForTransferReport = (ushort)(Formatter.ReadLeUInt16(data, ref offset) / 13);
            ReportParams.MinDeltaPosForAddReport = (ushort)(Formatter.ReadLeUInt16(data, ref offset) / 13);
            ReportParams.MinDeltaPosForSave = (ushort)(Formatter.ReadLeUInt16(data, ref offset) / 13);
            // Speed is stored at half scale: a raw 30 reads as 60, and rendering halves it back to
            // 30. An odd value such as 61 also writes as 30.
            ReportParams.MinSpeedForTransferReport = (ushort)(Formatter.ReadLeUInt16(data, ref offset) * 2);
            ReportParams.MaxParkingTimeForTransferReport = Formatter.ReadLeUInt16(data, ref offset);
            ReportParams.RetransmitDelay = Formatter.ReadLeUInt16(data, ref offset);
            ReportParams.RetransmitCount = Formatter.ReadLeUInt16(data, ref offset);
            ReportParams.MinDirectionDeltaForAddReport = Formatter.ReadLeUInt16(data, ref offset);

            TargetRadio = new Radio(Formatter.ReadLeUInt32(data, ref offset));
            // The 32-bit word is kept as dotted text for editing. RenderParameters parses that
            // text back, so it has to stay a valid IPv4 address.
            TargetGsmIp = IpHelper.ConvertIpV4Address((int)Formatter.ReadLeUInt32(data, ref offset)).ToString();
            TargetRadioPort = Formatter.ReadLeUInt16(data, ref offset);
            TargetGsmPort = Formatter.ReadLeUInt16(data, ref offset);

            PioParams.InputEventForExTransferMask = (SwiftInputPins)Formatter.ReadLeUInt16(data, ref offset);
            PioParams.InputEventForTransferMask = (SwiftInputPins)Formatter.ReadLeUInt16(data, ref offset);
            PioParams.InputEventForIncToReportMask = (SwiftInputPins)Formatter.ReadLeUInt16(data, ref offset);
            PioParams.InputOffEventForExTransferMask = (SwiftInputPins)Formatter.ReadLeUInt16(data, ref offset);
            PioParams.InputOffEventForTransferMask = (SwiftInputPins)Formatter.ReadLeUInt16(data, ref offset);
            PioParams.InputOffEventForIncToReportMask = (SwiftInputPins)Formatter.ReadLeUInt16(data, ref offset);

            PioParams.OutputEventForExTransferMask = (SwiftOutputPins)Formatter.ReadLeUInt16(data, ref offset);
            PioParams.OutputEventForTransferMask = (SwiftOutputPins)Formatter.ReadLeUInt16(data, ref offset);
            PioParams.OutputEventForIncToReportMask = (SwiftOutputPins)Formatter.ReadLeUInt16(data, ref offset);
            PioParams.OutputOffEventForExTransferMask = (SwiftOutputPins)Formatter.ReadLeUInt16(data, ref offset);
            PioParams.OutputOffEventForTransferMask = (SwiftOutputPins)Formatter.ReadLeUInt16(data, ref offset);
            PioParams.OutputOffEventForIncToReportMask = (SwiftOutputPins)Formatter.ReadLeUInt16(data, ref offset);

            // After the twelve input and output event masks, one more word holds the current
            // output pin state.
            OutputPioState = (SwiftOutputPins)Formatter.ReadLeUInt16(data, ref offset);
            // Filler word, read only to move offset to the end of the block.
            Formatter.ReadLeUInt16(data, ref offset); // Dummy
        }

        public ReportParams ReportParams { get; set; }

        public PioParams PioParams { get; set; }

        public SwiftOutputPins OutputPioState { get; set; }

        /// <summary>
        /// Default report settings, no pin events and all outputs off.
        /// </summary>
        public void SetDefault(System.Enum mask = null)
        {
            ReportParams.SetDefault();
            PioParams.SetDefault();
            OutputPioState = SwiftOutputPins.OutputHighZ;
        }

        public void RenderParameters(Stream stream)
        {
            // The inverse of the constructor's packing: GPSElements 0x35 gives (0x05 << 8) | 0x35
            // = 0x0535. The low byte's bottom nibble repeats the low nibble, but the constructor
            // masks it off.
            ushort reportParams = (ushort)((((byte)ReportParams.GPSElements.Value & 0x0F) << 8) | ((byte)ReportParams.GPSElements.Value));
            ConverterBinaryLE.WriteUInt16(stream, reportParams);
            ConverterBinaryLE.WriteUInt16(stream, ReportParams.ReportPeriod.Value);
            // Multiplying by 13 fits in 16 bits only for values up to 5041 (5041 × 13 = 65533);
            // the ushort cast keeps only the low 16 bits of anything larger.
            ConverterBinaryLE.WriteUInt16(stream, (ushort)(ReportParams.MinDeltaPosForTransferReport.Value * 13));
            ConverterBinaryLE.WriteUInt16(stream, (ushort)(ReportParams.MinDeltaPosForAddReport.Value * 13));
            ConverterBinaryLE.WriteUInt16(stream, (ushort)(ReportParams.MinDeltaPosForSave.Value * 13));
            // Halving with integer division drops an odd remainder before the value is written.
            ConverterBinaryLE.WriteUInt16(stream, (ushort)(ReportParams.MinSpeedForTransferReport.Value / 2));
            ConverterBinaryLE.WriteUInt16(stream, ReportParams.MaxParkingTimeForTransferReport.Value);
            ConverterBinaryLE.WriteUInt16(stream, ReportParams.RetransmitDelay.Value);
            ConverterBinaryLE.WriteUInt16(stream, ReportParams.RetransmitCount.Value);
            ConverterBinaryLE.WriteUInt16(stream, ReportParams.MinDirectionDeltaForAddReport.Value);

            ConverterBinaryLE.WriteInt32(stream, (int)TargetRadio.Address);
            // IPAddress.Parse throws when TargetGsmIp is null or not a valid address; the
            // indexer's TargetGsmIp check reports the same condition beforehand.
            ConverterBinaryLE.WriteInt32(stream, IpHelper.ConvertIpV4Address(IPAddress.Parse(TargetGsmIp)));
            ConverterBinaryLE.WriteUInt16(stream, TargetRadioPort);
            ConverterBinaryLE.WriteUInt16(stream, TargetGsmPort);

            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.InputEventForExTransferMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.InputEventForTransferMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.InputEventForIncToReportMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.InputOffEventForExTransferMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.InputOffEventForTransferMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.InputOffEventForIncToReportMask.Value);

            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.OutputEventForExTransferMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.OutputEventForTransferMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.OutputEventForIncToReportMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.OutputOffEventForExTransferMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.OutputOffEventForTransferMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)PioParams.OutputOffEventForIncToReportMask.Value);
            ConverterBinaryLE.WriteUInt16(stream, (ushort)OutputPioState);

            // Filler word that fills the slot the constructor skips, written as 0xFFFF.
            ConverterBinaryLE.WriteUInt16(stream, 0xFFFF);
        }

        public override string ToString()
        {
            var sBilder = new StringBuilder();
            sBilder.AppendLine("Params:");
            // The ?. operators keep ToString working on an instance from the parameterless
            // constructor, where these objects are null.
            sBilder.AppendLine("  ReportParams: " + ReportParams?.ToString());
            sBilder.AppendLine("  OutputPioState: " + OutputPioState.ToString());
            sBilder.AppendLine("  PioParams: " + PioParams?.ToString());
            sBilder.AppendLine(string.Format("  TargetRadio: {0} Port: {1}", TargetRadio, TargetRadioPort));
            sBilder.AppendLine(string.Format("  TargetGSM IP: {0} Port: {1}", TargetGsmIp, TargetGsmPort));
            return sBilder.ToString();
        }

        public string TargetGsmIp { get; set; }

        public ushort TargetGsmPort { get; set; }

        public Radio TargetRadio { get; set; }

        public ushort TargetRadioPort { get; set; }

        #region IDataErrorInfo Members

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Returns an error message for an invalid named property, or null when it is valid or not
        /// checked here. The early returns bypass result.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                switch (columnName)
                {
                    case "TargetGsmIp":
                        IPAddress testIP;
                        if (!IPAddress.TryParse(TargetGsmIp, out testIP))
                        {
                            return "Invalid IP address value";
                        }
                        break;

                    case "TargetRadioPort":
                        // TargetRadioPort is a ushort, so 0 is the only value these checks reject;
                        // the same holds for TargetGsmPort below.
                        if (TargetRadioPort < 1 || TargetRadioPort > 65535)
                        {
                            return "The value should be in the range: 1 - 65535";
                        }
                        else
                        {
                            if (!System.Text.RegularExpressions.Regex.IsMatch(TargetRadioPort.ToString(), "^[1-9][0-9]*$"))
                            {
                                return "The value should be in the range: 1 - 65535";
                            }
                        }
                        break;

                    case "TargetGsmPort":
                        if (TargetGsmPort < 1 || TargetGsmPort > 65535)
                        {
                            return "The value should be in the range: 1 - 65535";
                        }
                        else
                        {
                            if (!System.Text.RegularExpressions.Regex.IsMatch(TargetGsmPort.ToString(), "^[1-9][0-9]*$"))
                            {
                                return "The value should be in the range: 1 - 65535";
                            }
                        }
                        break;

                }
                return result;
            }
        }

        #endregion
    }
}
