using System.IO;
using BelneLin.Swift.Config;
using BelneLin.Swift.Data;

namespace BelneLin.Swift.Functions
{
    /// <summary>
    /// A function of a handler. Its first byte holds the function code in bits 0–4 and
    /// function-specific flags in bits 5–7.
    /// </summary>
    public abstract class SwiftFun
    {
        public enum SwiftFunID : byte
        {
            PrintText = 1,
            ExecuteHandler = 2,
            SendTMS = 3,
            SetTransportParams = 4,
            SendTone = 5,
            VoiceAnnouncement = 6,
            EmergencyControl = 7,
            SetTransmitPowerLevel = 8,
            SetToneVolumeOffset = 9,
            SetReportParams = 10,
            SetAsyncTask = 11,
            SetOutputPinState = 12,
            SetMultiTask = 13,
            TraceEvent = 14,
            SetZoneChannel = 15,
            RssiLevelRequest = 16,
            PrintExText = 17,
            SwiftExFun = 31,
        }

        protected SwiftFun(SwiftFunID id)
        {
            FunID = (byte)id;
        }

        public byte FunID { get; }

        public virtual bool Validate(SwiftConfig cfg)
        {
            return true;
        }

        /// <summary>
        /// A function without parameters is its code byte alone.
        /// </summary>
        public virtual void RenderParameters(Stream stream)
        {
            stream.WriteByte(FunID);
        }
    }

    /// <summary>
    /// A parameter of an extended function: either a literal value or a reference to a device
    /// variable. It is sent as one U32var, the value shifted left by one, or the variable
    /// number shifted left by one with bit 0 set.
    /// </summary>
    public class SwiftParam
    {
        private uint? m_value = 0;
        private TGlobalVariable? m_variable;

        public uint? ParamValue
        {
            get { return m_value; }
            set { m_value = value; m_variable = null; }
        }

        public TGlobalVariable? Variable
        {
            get { return m_variable; }
            set { m_variable = value; m_value = null; }
        }

        /// <summary>
        /// A literal must fit in 31 bits.
        /// </summary>
        public bool Validate()
        {
            return m_variable.HasValue || (m_value ?? 0) <= 0x7FFFFFFF;
        }

        public uint ToUint()
        {
            return m_variable.HasValue ? (uint)m_variable.Value << 1 | 1 : (m_value ?? 0) << 1;
        }

        public void RenderParameters(Stream stream)
        {
            Formatter.PackU32var(stream, ToUint());
        }
    }

    /// <summary>
    /// Position report settings sent with SetReportParams: the period in seconds and the
    /// distance in metres after which a report is due (0 = not used).
    /// </summary>
    public class ReportSettings
    {
        public ushort ReportPeriod = 60;
        public ushort MinDistance;

        public void RenderParameters(Stream stream)
        {
            Formatter.PackU32var(stream, ReportPeriod);
            Formatter.PackU32var(stream, MinDistance);
        }
    }
}
