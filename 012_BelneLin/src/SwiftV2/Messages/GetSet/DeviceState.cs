/*
 * Describes a device state request or reply and converts it between three forms. The byte-array
 * constructor parses a wire message whose first byte holds action flags, and those flags decide
 * which blocks follow: system time, a packed GPS position and a mask-selected parameter list.
 * RenderParameters writes the outgoing form, building a parameter mask from whichever nullable
 * fields are set. Serialize and Deserialize persist the fields with a version number and a
 * presence flag before each optional value. A null property means the value is absent, and the
 * presence checks rely on that.
 */
using BelneLin.Swift;
using BelneLin.Swift.Data;
using BelneLin.SwiftV2.Device.Properties;
using GALVETIX.Time;
using System;
using System.IO;
using System.Text;

namespace BelneLin.SwiftV2.Messages.GetSet
{
    public class DeviceState : Common.ISerializableObject, Common.ISetDefault
    {
        /// <summary>
        /// Written first by Serialize. Deserialize reads the license, serial number and trailing
        /// control value block only when the stored version is 2 or higher.
        /// </summary>
        const int C_VERSION = 2;

        /// <summary>
        /// Each bit selects a parameter that follows the mask in the parameter block. The
        /// constructor reads them in ascending bit order and RenderParameters writes them in that
        /// same order, so a new member must keep both orders aligned.
        /// </summary>
        [Flags] public enum ParamMask : uint
        {
            CONTROL_VALUE = 0x0000_0001, // UINT32
            TARGET_RADIO_MASK = 0x0000_0002, // UINT32
            TARGET_RADIO_PORT_MASK = 0x0000_0004, // UINT32
            MAIN_RADIO_SERIAL_NUMBER_MASK = 0x0000_0040, // string
            MAIN_LICENSE_MASK = 0x0000_0080, // Swift.LicenseMask
            MAIN_FWVER_MASK = 0x00_0000_0100, // UINT32
            MAIN_CODEPLUGVER_MASK = 0x00_0000_0200, // UINT32
        }

        public DeviceState() { }
        public DeviceState(DeviceStateAction action)
        {
            Action = action;
        }
        public DeviceState(DateTimeEx dateTime, GPSData gpsData)
        {
            SystemTime = dateTime;
            GPSData = gpsData;
        }
        /// <summary>
        /// Reads from offset and advances it past every byte consumed, so the caller can keep
        /// parsing after this object. The blocks come in a fixed order (time, position,
        /// parameters), and each is read only when its action bit is set.
        /// </summary>
        public DeviceState(byte[] data, ref int offset)
        {
            Action = (DeviceStateAction)data[offset++];
            if ((Action & DeviceStateAction.DEVICE_GET_SYSTIME_MASK) != 0)
            {
                uint v = Common.ConverterBinaryBE.ReadUInt32(data, offset);
                SystemTime = Formatter.IntToDateTime(v);
                offset += sizeof(uint);
            }
            if ((Action & DeviceStateAction.DEVICE_GET_POSITION_MASK) != 0)
            {
                // Scales a signed 32-bit value to degrees. For latitude, a raw value of 2^30 gives
                // 45. Longitude doubles the factor, so 2^30 gives 90.
                const double kLatLon = 90.0 / 2147483648;
                GPSData = new GPSData();
                int val = Common.ConverterBinaryBE.ReadInt32(data, offset);
                offset += sizeof(uint);
                int lon = Common.ConverterBinaryBE.ReadInt32(data, offset);
                offset += sizeof(uint);
                // A negative raw value takes its magnitude from the low 31 bits, so 0xC0000000
                // gives -45.
                GPSData.Latitude = (val & 0x80000000L) == 0 ? kLatLon * val : -kLatLon * (val & 2147483647);
                GPSData.Longitude = kLatLon * 2 * lon;
                // Speed arrives as one byte in knots and is stored in km/h, so 10 becomes 18.52.
                // Direction is one byte in 2-degree steps, so 45 becomes 90.
                GPSData.SpeedHor = data[offset++] * 1.852;
                GPSData.Direction = (UInt16)(data[offset++] * 2);
            }
            if ((Action & DeviceStateAction.DEVICE_GET_PARAMS_MASK) != 0)
            {
                ParamMask mask = (ParamMask)Formatter.UnPackU32var(data, ref offset);
                if ((mask & ParamMask.CONTROL_VALUE) != 0)
                    ControlValue = Formatter.UnPackU32var(data, ref offset);
                if ((mask & ParamMask.TARGET_RADIO_MASK) != 0)
                    TargetRadio = new Radio(Formatter.UnPackU32var(data, ref offset));
                if ((mask & ParamMask.TARGET_RADIO_PORT_MASK) != 0)
                    TargetRadioPort = (ushort)Formatter.UnPackU32var(data, ref offset);
                if ((mask & ParamMask.MAIN_RADIO_SERIAL_NUMBER_MASK) != 0)
                    RadioSerialNumber = Formatter.UnPackASCII7var(data, ref offset);
                if ((mask & ParamMask.MAIN_LICENSE_MASK) != 0)
                    License = (SwiftLicenseEnum)Formatter.UnPackU32var(data, ref offset);
                if ((mask & ParamMask.MAIN_FWVER_MASK) != 0)
                    DeviceFwVer = Formatter.UnPackU32var(data, ref offset);
                if ((mask & ParamMask.MAIN_CODEPLUGVER_MASK) != 0)
                    DeviceCpVer = Formatter.UnPackU32var(data, ref offset);
            }
        }

        public DeviceStateAction Action { get; set; }

        /// <summary>
        /// When set, RenderParameters adds the get-parameters action bit and appends this mask as
        /// the last value of the message.
        /// </summary>
        public ParamMask? GetParamMask { get; set; }

		public DateTimeEx? SystemTime { get; private set; }
        public GPSData GPSData { get; private set; }

        public UInt32? ControlValue { get; set; }

        public Radio TargetRadio { get; set; }

        /// <summary>
        /// Null means unset. The public getter then throws InvalidOperationException, so the other
        /// members test this field instead of the property.
        /// </summary>
        UInt16? m_TargetRadioPort;
        public UInt16 TargetRadioPort
        {
            get { return m_TargetRadioPort.Value; }
            set
            {
                // Zero is rejected, so a set port is always non-zero.
                if (value == 0)
                    throw new ArgumentOutOfRangeException("TargetRadioPort");
                m_TargetRadioPort = value;
            }
        }

        public string RadioSerialNumber { get; set; }

        public SwiftLicenseEnum? License { get; set; }

        public UInt32? DeviceFwVer { get; set; }

        public UInt32? DeviceCpVer { get; set; }

        /// <summary>
        /// Builds the mask sent ahead of the set values from the fields that are non-null. The
        /// serial-number and license bits also need ControlValue, because RenderParameters sends
        /// those two only as an encoded pair keyed by ControlValue. The firmware and codeplug
        /// version bits are never set here.
        /// </summary>
        ParamMask GetParamsMask()
        {
            ParamMask mask = (ParamMask)0;
            if (ControlValue != null)
                mask |= ParamMask.CONTROL_VALUE;
            if (TargetRadio != null)
                mask |= ParamMask.TARGET_RADIO_MASK;
            if (m_TargetRadioPort != null)
                mask |= ParamMask.TARGET_RADIO_PORT_MASK;
            if (ControlValue != null)
            {
                if (License != null && RadioSerialNumber != null)
                    mask |= ParamMask.MAIN_RADIO_SERIAL_NUMBER_MASK | ParamMask.MAIN_LICENSE_MASK;
            }

            return mask;
        }

        /// <summary>
        /// Writes the action byte first. The set block follows only when the action carries the
        /// set-parameters bit, and the get mask comes last if one is present.
        /// </summary>
        public void RenderParameters(Stream stream)
        {
            DeviceStateAction action = Action;
            if (GetParamMask.HasValue)
                action |= DeviceStateAction.DEVICE_GET_PARAMS_MASK;

            stream.WriteByte((byte)action);
            if ((action & DeviceStateAction.DEVICE_SET_PARAMS_MASK) != 0)
            {
                // The values follow the mask in the same order as its bits, which matches the
                // order the byte-array constructor reads them.
                Formatter.PackU32var(stream, (uint)GetParamsMask());
                if (ControlValue != null)
                    Formatter.PackU32var(stream, ControlValue.Value);
                if (TargetRadio != null)
                    Formatter.PackU32var(stream, TargetRadio.Address);
                if (m_TargetRadioPort != null)
                    Formatter.PackU32var(stream, m_TargetRadioPort.Value);

                if (ControlValue.HasValue)
                {
                    if (License != null && RadioSerialNumber != null)
                    {
                        // Two words are sent in place of the serial string and the license value.
                        // They are the CRC16 of the serial number's UTF-8 bytes and the license
                        // value, mixed together by encoding with ControlValue.
                        byte[] serialNumber = System.Text.Encoding.UTF8.GetBytes(RadioSerialNumber);
                        uint w1 = Formatter.calc_crc16(serialNumber), w2;
                        w2 = (uint)License;

                        uint w3, w4;
                        encoding(w1, w2, ControlValue.Value, out w3, out w4);

                        Formatter.PackU32var(stream, w3);
                        Formatter.PackU32var(stream, w4);
                    }
                }
            }
            if (GetParamMask.HasValue)
                Formatter.PackU32var(stream, (uint)GetParamMask.Value);
        }

        #region Encoding
        // ---------encoding ------------
        void encoding(uint w1, uint w2, uint delta, out uint w3, out uint w4)
        {
            // Runs 32 rounds of the TEA round function over the pair (w1, w2), adding the caller's
            // delta to sum each round and using the fixed keys k0 to k3. Each half is updated from
            // the freshly changed other half, so the two lines in the loop must stay in this
            // order.
            UInt32 v0 = w1;
            UInt32 v1 = w2;
            UInt32 sum = 0, i;           /* set up */
            UInt32 k0 = 0xC3381C1D;
            UInt32 k1 = 0x1C8B6323;
            UInt32 k2 = 0x45B0FCA2;
            UInt32 k3 = 0xC4CA75D3;


            i = 32;			       /* basic cycle start */
            while (i-- > 0)
            {
                sum += delta;
                v0 += ((v1 << 4) + k0) ^ (v1 + sum) ^ ((v1 >> 5) + k1);
                v1 += ((v0 << 4) + k2) ^ (v0 + sum) ^ ((v0 >> 5) + k3);
            }                       /* end cycle */
            w3 = v0;
            w4 = v1;
        }

        #endregion Encoding

        #region Overrides
        /// <summary>
        /// Lists only the fields that are set, each prefixed by its name. License and both version
        /// numbers are printed in hexadecimal.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (this.SystemTime != null)
                sb.AppendFormat("  SystemTime: {0:G}", SystemTime.Value);
            if (GPSData != null)
                sb.AppendFormat("  GPSData: {0}", GPSData);
            if (this.ControlValue != null)
                sb.AppendFormat("  ControlValue: {0}", this.ControlValue.Value);
            if (TargetRadio != null)
                sb.AppendFormat("  TargetRadio: {0}", this.TargetRadio);
            if (m_TargetRadioPort != null)
                sb.AppendFormat("  TargetRadioPort: {0}", m_TargetRadioPort.Value);
            if (RadioSerialNumber != null)
                sb.AppendFormat("  RadioSerialNumber: {0}", this.RadioSerialNumber);
            if (License != null)
                sb.AppendFormat("  License: {0:X}", this.License.Value);
            if (DeviceFwVer != null)
                sb.AppendFormat("  DeviceFwVer: {0:X}", this.DeviceFwVer.Value);
            if (DeviceCpVer != null)
                sb.AppendFormat("  DeviceCpVer: {0:X}", this.DeviceCpVer.Value);

            return sb.ToString();
        }
        #endregion Overrides


        #region ISerializableObject Members

        /// <summary>
        /// The write order must match Deserialize exactly, with a bool presence flag before each
        /// optional value. Action is stored as 16 bits here, while the wire form uses one byte.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write((ushort)Action);
            writer.Write(GetParamMask != null);
            if (GetParamMask != null)
                writer.Write((uint)GetParamMask.Value);
            writer.Write(SystemTime != null);
            if (SystemTime != null)
                writer.Write(SystemTime.Value);
            writer.Write(GPSData != null);
            if (GPSData != null)
                GPSData.Serialize(writer);
            writer.Write(this.ControlValue != null);
            if (this.ControlValue != null)
                writer.Write(ControlValue.Value);
            writer.Write(this.TargetRadio != null);
            if (this.TargetRadio != null)
                TargetRadio.Serialize(writer);
            writer.Write(this.m_TargetRadioPort != null);
            if (this.m_TargetRadioPort != null)
                writer.Write(m_TargetRadioPort.Value);

            // Starts the version 2 block, which Deserialize skips for older data.
            writer.Write(License != null);
            if (License != null)
                writer.Write((uint)License.Value);
            writer.Write(RadioSerialNumber != null);
            if (RadioSerialNumber != null)
                writer.Write(RadioSerialNumber);

            // Ends the version 2 block by repeating the ControlValue written above. Deserialize
            // reads it into the same property.
            writer.Write(ControlValue != null);
            if (ControlValue != null)
                writer.Write(ControlValue.Value);

        }

        public void Deserialize(BinaryReader reader)
        {
            // Data stored with version 1 ends after the port, so the later fields stay null.
            int version = reader.ReadInt32();

            Action = (DeviceStateAction)reader.ReadUInt16();
            if (reader.ReadBoolean())
                GetParamMask = (ParamMask)reader.ReadUInt32();
            if (reader.ReadBoolean())
                SystemTime = reader.ReadDateTimeEx();
            if (reader.ReadBoolean())
            {
                GPSData = new GPSData();
                GPSData.Deserialize(reader);
            }
            if (reader.ReadBoolean())
                ControlValue = reader.ReadUInt32();
            if (reader.ReadBoolean())
            {
                TargetRadio = new Radio();
                TargetRadio.Deserialize(reader);
            }
            if (reader.ReadBoolean())
                m_TargetRadioPort = reader.ReadUInt16();

            if (version >= 2)
            {
                if (reader.ReadBoolean())
                    License = (SwiftLicenseEnum)reader.ReadUInt32();
                if (reader.ReadBoolean())
                    RadioSerialNumber = reader.ReadString();
                if (reader.ReadBoolean())
                    ControlValue = reader.ReadUInt32();
            }
        }

        #endregion

        #region ISetDefault

        public void SetDefault()
        {
            // Sets fixed target values. The port goes through the setter, which accepts 4004
            // because it is non-zero.
            TargetRadio = new Radio(0xFADA, 13);
            TargetRadioPort = 4004;
        }

        public void SetDefault(Enum mask = null)
        {
            // The mask overload always throws, so callers must use the parameterless SetDefault.
            throw new NotSupportedException();
        }

        #endregion ISetDefault
    }

}
