/*
 * Holds up to 32 optional numeric report settings in one slot array and moves them between three
 * forms: a compact wire message, a versioned binary store and typed property values in user units.
 * The byte-array constructor reads the wire form and RenderParameters writes it. In that form a
 * bit mask names the present slots, slot 0 travels as one byte and the rest as variable-length
 * integers. Serialize and Deserialize use fixed 32-bit values instead. Typed properties convert
 * between user units and stored units, the string indexer checks the user values for data binding,
 * and SetDefault assigns every property through the same converting setters.
 */
using BelneLin.Swift;
using BelneLin.Swift.Data;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using BelneLin.Common;

namespace BelneLin.SwiftV2.Messages.GetSet
{
    public class ReportParams : ISerializableObject, ISetDefault, IDataErrorInfo
    {
        /// <summary>
        /// Written first by Serialize and read back by Deserialize as a 32-bit integer.
        /// </summary>
        private const int C_VERSION = 1;

        /// <summary>
        /// Speed factor: stored = user value / 2 and read = stored * 2, so 120 is kept as 60 and
        /// read back as 120, while an odd input loses 1 (121 reads back as 120).
        /// </summary>
        public const uint CoeffFromKnotToKmh = 2;
        /// <summary>
        /// Distance factor: stored = user value * 13 and read = stored / 13, so 1000 is kept as
        /// 13000 and read back as 1000.
        /// </summary>
        public const uint KnotToMetricDistance = 13;

        /// <summary>
        /// One nullable slot per bit of the 32-bit presence mask, where null means absent and
        /// leaves that bit clear. Slots 0 to 10 are indexed by ReportParamsNum; higher slots have
        /// no property but are still carried through parsing, rendering and serialization.
        /// </summary>
        protected uint?[] m_iParams = new uint?[32];

        public ReportParams() { }

        public ReportParams(ReportParamsAction action)
        {
            Action = action;
        }

        /// <summary>
        /// Parses the wire form starting at offset and advances offset past every byte it consumes.
        /// Parameter data is read only when the action byte carries all bits of REPORT_GET_MASK;
        /// otherwise just the action byte is consumed.
        /// </summary>
        public ReportParams(byte[] data, ref int offset)
        {
            Action = (ReportParamsAction)data[offset++];

            if ((Action & ReportParamsAction.REPORT_GET_MASK) == ReportParamsAction.REPORT_GET_MASK)
            {
                var mask = data.UnPackU32var(ref offset);

                // Slot 0 is a single raw byte on the wire, not a variable-length integer, so it is
                // read here and the loop below starts at 1.
                if ((mask & (1U << (int)ReportParamsNum.GPSElements)) > 0)
                {
                    m_iParams[(int)ReportParamsNum.GPSElements] = data[offset++];
                }

                // Values follow in ascending bit order: mask 0b110 reads ReportPeriod first, then
                // MinDeltaPosForTransferReport.
                for (var i = 1; i < m_iParams.Length; i++)
                {
                    if ((mask & (1 << i)) > 0)
                        m_iParams[i] = data.UnPackU32var(ref offset);
                }
            }
        }

        [XmlIgnore]
        public ReportParamsAction Action { get; set; }

        // ..0
        public GPSElements? GPSElements
        {
            get => (GPSElements?)m_iParams[(int)ReportParamsNum.GPSElements];
            // Stores 0 unless the value has all bits of MIXEDDATA_REPORT_REVERT set. A null value
            // also fails that test, because the lifted & yields null, so assigning null stores 0
            // instead of clearing the slot. ToString shows a stored 0 as a stopped report.
            set
            {
                if ((value & BelneLin.Swift.Data.GPSElements.MIXEDDATA_REPORT_REVERT) != BelneLin.Swift.Data.GPSElements.MIXEDDATA_REPORT_REVERT)
                {
                    m_iParams[(int)ReportParamsNum.GPSElements] = 0;
                    return;
                }
                m_iParams[(int)ReportParamsNum.GPSElements] = (byte?)value;
            }
        }

        // ..1
        public ushort? ReportPeriod
        {
            get => (ushort?)m_iParams[(int)ReportParamsNum.ReportPeriod];
            set { m_iParams[(int)ReportParamsNum.ReportPeriod] = (uint?)value; }
        }

        // ..2
        public ushort? MinDeltaPosForTransferReport
        {
            // Integer division rounds down a stored value that is not a multiple of 13, so 13005
            // arriving from the wire reads as 1000.
            get => (ushort?)(m_iParams[(int)ReportParamsNum.MinDeltaPosForTransferReport] / KnotToMetricDistance);
            set
            {
                m_iParams[(int)ReportParamsNum.MinDeltaPosForTransferReport] = value == null ? null : value * KnotToMetricDistance;
            }
        }

        // ..3
        public ushort? MinDeltaPosForAddReport
        {
            get => (ushort?)(m_iParams[(int)ReportParamsNum.MinDeltaPosForAddReport] / KnotToMetricDistance);
            set
            {
                m_iParams[(int)ReportParamsNum.MinDeltaPosForAddReport] = value == null ? null : value * KnotToMetricDistance;
            }
        }

        // ..4
        public ushort? MinDeltaPosForSave
        {
            get => (ushort?)(m_iParams[(int)ReportParamsNum.MinDeltaPosForSave] / KnotToMetricDistance);
            set
            {
                m_iParams[(int)ReportParamsNum.MinDeltaPosForSave] = value == null ? null : value * KnotToMetricDistance;
            }
        }

        // ..5
        public ushort? MinSpeedForTransferReport
        {
            // The ushort cast wraps in an unchecked context if the doubled stored value exceeds
            // 65535.
            get => (ushort?)(m_iParams[(int)ReportParamsNum.MinSpeedForTransferReport] * CoeffFromKnotToKmh);
            set
            {
                m_iParams[(int)ReportParamsNum.MinSpeedForTransferReport] = value == null ? null : value / CoeffFromKnotToKmh;
            }
        }

        // ..6
        public ushort? MaxParkingTimeForTransferReport
        {
            get => (ushort?)m_iParams[(int)ReportParamsNum.MaxParkingTimeForTransferReport];
            set { m_iParams[(int)ReportParamsNum.MaxParkingTimeForTransferReport] = (uint?)value; }
        }

        // ..9
        public ushort? MinDirectionDeltaForAddReport
        {
            // Uses the same halving as the speed slot: 14 is stored as 7 and read back as 14, and
            // 15 also reads back as 14.
            get => (ushort?)(m_iParams[(int)ReportParamsNum.MinDirectionDeltaForAddReport] * 2);
            set
            {
                m_iParams[(int)ReportParamsNum.MinDirectionDeltaForAddReport] = value == null ? null : value / 2U;
            }
        }

        // ..10
        public ushort? IntervalForAdding
        {
            get => (ushort?)m_iParams[(int)ReportParamsNum.IntervalForAdding];
            set
            {
                m_iParams[(int)ReportParamsNum.IntervalForAdding] = (uint?)value;
            }
        }

        // ..7
        public ushort? RetransmitDelay
        {
            get => (ushort?)m_iParams[(int)ReportParamsNum.RetransmitDelay];
            set { m_iParams[(int)ReportParamsNum.RetransmitDelay] = (uint?)value; }
        }

        // ..8
        public ushort? RetransmitCount
        {
            get => (ushort?)m_iParams[(int)ReportParamsNum.RetransmitCount];
            set { m_iParams[(int)ReportParamsNum.RetransmitCount] = (uint?)value; }
        }

        [XmlIgnore]
        public ReportParamsMask? GetMask { get; set; }

        /// <summary>
        /// Sets one bit for each non-null slot: with ReportPeriod and RetransmitCount present the
        /// mask is 0x102 (bits 1 and 8). Both writers call this, so the mask always matches the
        /// values they write after it.
        /// </summary>
        protected uint GetParamsMask()
        {
            var mask = 0U;
            for (int i = 0; i < m_iParams.Length; i++)
                if (m_iParams[i].HasValue) mask |= 1U << i;
            return mask;
        }

        /// <summary>
        /// Writes the wire form. The action byte gains ACTION_WSELECT_MASK only when it already has
        /// a GET bit and GetMask is set. The parameter block follows only when Action has all
        /// REPORT_SET_MASK bits, and the GetMask varint, if set, comes last.
        /// </summary>
        public void RenderParameters(Stream stream)
        {
            var mask = (ActionMask)Action;
            if ((mask & ActionMask.ACTION_GET_MASK) != 0)
                if (GetMask.HasValue)
                    mask |= ActionMask.ACTION_WSELECT_MASK;
            stream.WriteByte((byte)mask);

            if ((Action & ReportParamsAction.REPORT_SET_MASK) == ReportParamsAction.REPORT_SET_MASK)
            {
                stream.PackU32var(GetParamsMask());

                // Slot 0 goes out as one byte to match the parsing constructor, and the loop
                // starts at 1 so it is not written twice.
                if (GPSElements.HasValue)
                {
                    stream.WriteByte((byte)GPSElements);
                }

                for (int i = 1; i < m_iParams.Length; i++)
                {
                    if (m_iParams[i].HasValue)
                        stream.PackU32var(m_iParams[i].Value);
                }
            }

            if (GetMask.HasValue)
                stream.PackU32var((uint)GetMask.Value);
        }

        /// <summary>
        /// Lists only the present values, in user units, each prefixed by two spaces; the result is
        /// empty when no property slot is set.
        /// </summary>
        public override string ToString()
        {
            var result = new StringBuilder();

            if (GPSElements != null)
            {
                if ((byte?)GPSElements == 0)
                {
                    result.AppendFormat("  Report is stopped");
                }
                else
                {
                    result.AppendFormat("  GPSElements: {0}", GPSElements);
                }
            }

            if (ReportPeriod != null)
            {
                result.AppendFormat("  ReportPeriod: {0}", ReportPeriod);
            }

            if (MinDeltaPosForTransferReport != null)
            {
                result.AppendFormat("  MinDeltaPosForTransferReport: {0}", MinDeltaPosForTransferReport);
            }

            if (MinDeltaPosForAddReport != null)
            {
                result.AppendFormat("  MinDeltaPosForAddReport: {0}", MinDeltaPosForAddReport);
            }

            if (MinDeltaPosForSave != null)
            {
                result.AppendFormat("  MinDeltaPosForSave: {0}", MinDeltaPosForSave);
            }

            if (MinSpeedForTransferReport != null)
            {
                result.AppendFormat("  MinSpeedForTransferReport: {0}", MinSpeedForTransferReport);
            }

            if (MaxParkingTimeForTransferReport != null)
            {
                result.AppendFormat("  MinParkingTimeForTransferReport: {0}", MaxParkingTimeForTransferReport);
            }

            if (MinDirectionDeltaForAddReport != null)
            {
                result.AppendFormat("  MinDirectionDeltaForAddReport: {0}", MinDirectionDeltaForAddReport);
            }

            if (IntervalForAdding != null)
            {
                result.AppendFormat("  IntervalForAdding: {0}", IntervalForAdding);
            }

            if (RetransmitDelay != null)
            {
                result.AppendFormat("  RetransmitDelay: {0}", RetransmitDelay);
            }

            if (RetransmitCount != null)
            {
                result.AppendFormat("  RetransmitCount: {0}", RetransmitCount);
            }

            return result.ToString();
        }

        /// <summary>
        /// Writes the version, action byte and mask, then each present slot as a full 32-bit value,
        /// with slot 0 included at full width. GetMask is not stored in this form.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write((byte)Action);
            writer.Write(GetParamsMask());
            for (var i = 0; i < m_iParams.Length; i++)
            {
                if (m_iParams[i].HasValue)
                    writer.Write(m_iParams[i].Value);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            // Reading the version keeps the reader aligned with what Serialize wrote.
            var ver = reader.ReadInt32();

            Action = (ReportParamsAction)reader.ReadByte();

            var mask = reader.ReadUInt32();
            // Only slots named in the mask are assigned; every other slot keeps whatever this
            // instance already held.
            for (var i = 0; i < m_iParams.Length; i++)
            {
                if ((mask & (1 << i)) > 0)
                    m_iParams[i] = reader.ReadUInt32();
            }
        }

        [XmlIgnore]
        public string Error { get { return null; } }

        /// <summary>
        /// Validates values in user units, as returned by the getters. A null property makes the
        /// lifted comparisons false, so an unset value yields no error. Unknown names and
        /// IntervalForAdding also return null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;

                switch (columnName)
                {
                    case "MinDeltaPosForTransferReport":

                        if (MinDeltaPosForTransferReport < 1 || MinDeltaPosForTransferReport > 5041)
                            result = $"Enter a value in range: 1 - 5041";
                        break;

                    case "MinDeltaPosForAddReport":

                        if (MinDeltaPosForAddReport < 1 || MinDeltaPosForAddReport > 5041)
                            result = $"Enter a value in range: 1 - 5041";
                        break;

                    case "MinDeltaPosForSave":

                        if (MinDeltaPosForSave < 0 || MinDeltaPosForSave > 5041)
                            result = $"Enter a value in range: 0 - 5041";
                        break;

                    case "MinSpeedForTransferReport":

                        if (MinSpeedForTransferReport < 40 || MinSpeedForTransferReport > 610)
                            result = $"Enter a value in range: 40 - 610";
                        break;

                    case "MaxParkingTimeForTransferReport":

                        if (MaxParkingTimeForTransferReport < 60 || MaxParkingTimeForTransferReport > 65535)
                            result = $"Enter a value in range: 60 - 65535";
                        break;

                    case "MinDirectionDeltaForAddReport":

                        if (MinDirectionDeltaForAddReport < 10 || MinDirectionDeltaForAddReport > 360)
                            result = $"Enter a value in range: 10 - 360";
                        break;

                    case "ReportPeriod":

                        if (ReportPeriod < 10 || ReportPeriod > 65535)
                            result = $"Enter a value in range: 10 - 65535";
                        break;

                    case "RetransmitDelay":

                        if (RetransmitDelay < 5 || RetransmitDelay > 255)
                            result = $"Enter a value in range: 5 - 255";
                        break;

                    case "RetransmitCount":

                        if (RetransmitCount < 1 || RetransmitCount > 255)
                            result = $"Enter a value in range: 1 - 255";
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// Maps each property to its slot. The order fixes both the mask bit and the position of
        /// the value in every written form, so reordering the members changes all the formats.
        /// </summary>
        private enum ReportParamsNum
        {
            GPSElements,
            ReportPeriod,
            MinDeltaPosForTransferReport,
            MinDeltaPosForAddReport,
            MinDeltaPosForSave,
            MinSpeedForTransferReport,
            MaxParkingTimeForTransferReport,
            RetransmitDelay,
            RetransmitCount,
            MinDirectionDeltaForAddReport,
            IntervalForAdding
        }

        /// <summary>
        /// Assigns through the setters, so the distances are stored multiplied by 13 and speed and
        /// direction are halved (120 becomes 60, 14 becomes 7). GPSElements is subject to the
        /// setter's zero rule.
        /// </summary>
        public void SetDefault()
        {
            GPSElements = BelneLin.Swift.Data.GPSElements.DateTime | BelneLin.Swift.Data.GPSElements.PosSpeedDirAlt | BelneLin.Swift.Data.GPSElements.PosBasic;

            ReportPeriod = 120;

            MinDeltaPosForTransferReport = 1000;
            MinDeltaPosForAddReport = 250;
            MinDeltaPosForSave = 50;
            MinSpeedForTransferReport = 120;
            MaxParkingTimeForTransferReport = 300;
            MinDirectionDeltaForAddReport = 14;

            RetransmitDelay = 10;
            RetransmitCount = 3;

            IntervalForAdding = 6000;
        }

        /// <summary>
        /// The mask argument is ignored, so every call resets all properties.
        /// </summary>
        public void SetDefault(Enum mask = null)
        {
            SetDefault();
        }
    }
}
