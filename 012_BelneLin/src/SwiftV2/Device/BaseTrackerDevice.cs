/*
 * Parses and writes an eight-byte device header. The first word packs the device type and firmware
 * version, and the second word is converted to a programming timestamp. Parse checks the top byte
 * of the first word and builds a Tracker when it matches; otherwise it returns null.
 * RenderParameters writes the same two words back in the same order.
 */
using System.IO;
using System.Text;

using BelneLin.Common;
using BelneLin.Swift;
using GALVETIX.Time;

namespace BelneLin.SwiftV2.Device
{
    public abstract class BaseTrackerDevice
    {
        /// <summary>
        /// Bits 31..24 hold the device type and bits 23..0 the firmware version, so 0x01000203
        /// gives device 1 and version 515.
        /// </summary>
        protected uint m_iVerInfo;

        protected BaseTrackerDevice()
        {
        }

        protected BaseTrackerDevice(byte[] data, int offset)
        {
            m_iVerInfo = ConverterBinaryLE.ReadUInt32(data, offset);
            DatetimeProgInfo = Formatter.IntToDateTime(ConverterBinaryLE.ReadUInt32(data, offset + 4));
        }

        public enmDevices Device
        {
            get
            {
                return (enmDevices)(m_iVerInfo >> 24);
            }
        }

        public uint FirmwareVer
        {
            get
            {
                return m_iVerInfo & 0xffffff;
            }
        }

        public DateTimeEx DatetimeProgInfo { get; set; }

        public virtual void RenderParameters(Stream stream)
        {
            ConverterBinaryLE.WriteInt32(stream, (int)m_iVerInfo);
            ConverterBinaryLE.WriteInt32(stream, (int)Formatter.DateTimeToInt(DatetimeProgInfo));
        }

        public override string ToString()
        {
            var str = new StringBuilder();

            str.AppendLine("  Device: " + Device.ToString());
            str.AppendLine("  FirmwareVer: " + FirmwareVer.ToString());
            str.AppendLine("  DatetimeProgInfo: " + DatetimeProgInfo.ToString());

            return str.ToString();
        }

        public static BaseTrackerDevice Parse(byte[] data, int offset)
        {
            BaseTrackerDevice device = null;

            // Any other device byte leaves the result null, so callers must check for it.
            if ((byte)(ConverterBinaryLE.ReadUInt32(data, offset) >> 24) == (byte)(enmDevices.tracker))
                device = new Tracker(data, offset);

            return device;
        }
    }
}
