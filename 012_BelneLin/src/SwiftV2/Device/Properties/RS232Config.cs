/*
 * Holds a serial-port configuration and converts it to and from a 32-byte little-endian block of
 * eight 32-bit words. Reading skips the first word and decodes the rest, splitting one word into
 * parity, stop-bit and character-length fields. RenderParameters writes the seven data words into
 * a buffer, puts a CRC of that buffer in the first word and then appends the buffer. SetDefault
 * sets the serial framing and destination, ToString gives a readable dump, and the IDataErrorInfo
 * indexer range-checks TimeOut and TimeGuard for a bound editor.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using BelneLin.Common;
using BelneLin.Swift;

namespace BelneLin.SwiftV2.Device.Properties
{
    public class RS232Config : IDataErrorInfo
    {
        /// <summary>
        /// The read constructor overwrites this value and RenderParameters writes it back
        /// unchanged, so the initializer value applies only to instances made by the parameterless
        /// constructor.
        /// </summary>
        private uint m_iPLLClock = 47923200;

        public RS232Config()
        {

        }
        /// <summary>
        /// Reads eight words and leaves offset 32 bytes further on. The first word is discarded
        /// here; RenderParameters fills that slot with a CRC.
        /// </summary>
        public RS232Config(byte[] data, ref int offset)
        {
            // 00: Dummy
            Formatter.ReadLeUInt32(data, ref offset);

            // 04: PLL Clock
            m_iPLLClock = Formatter.ReadLeUInt32(data, ref offset);

            // 08: Baud rate
            BaudRate = Formatter.ReadLeUInt32(data, ref offset);

            // 12: Char Param
            uint charParam = Formatter.ReadLeUInt32(data, ref offset);
            // Each enum is a bit field within the word: parity in bits 9–11 (0xE00), stop bits in
            // bits 12–13 (0x3000), character length in bits 6–7 (0xC0). For example, 0x8C0 decodes
            // to NoParity, _1_bit and _8_bits. A masked value with no named member, such as 0xA00,
            // still casts and prints as a number.
            ParityType = (RS232ParityType)(charParam & 0xE00);
            NumberOfStopBits = (RS232NumberOfStopBits)(charParam & 0x3000);
            CharacterLength = (RS232CharacterLength)(charParam & 0xc0);
            // 16: Time out
            TimeOut = Formatter.ReadLeUInt32(data, ref offset);
            // 20: Time Guard
            TimeGuard = Formatter.ReadLeUInt32(data, ref offset);

            // 24: Net Address
            DataDestinationAddress = new Radio(Formatter.ReadLeUInt32(data, ref offset));

            // 28: Max PDU Size
            MaxPduSize = Formatter.ReadLeUInt32(data, ref offset);
        }

        public uint BaudRate { get; set; }

        public uint TimeOut { get; set; }

        public uint TimeGuard { get; set; }

        public Radio DataDestinationAddress { get; set; }

        public uint MaxPduSize { get; set; }

        public enum RS232ParityType : uint
        {
            EvenParity = 0x000,
            OddParity = 0x200,
            SpaceParity = 0x400,
            MarkParity = 0x600,
            NoParity = 0x800
        }

        public enum RS232NumberOfStopBits : uint
        {
            _1_bit = 0x000,
            _15_bit = 0x1000,
            _2_bit = 0x2000
        }

        public enum RS232CharacterLength : uint
        {
            _5_bits = 0x00,
            _6_bits = 0x40,
            _7_bits = 0x80,
            _8_bits = 0xc0
        }

        public RS232ParityType ParityType { get; set; }

        public RS232NumberOfStopBits NumberOfStopBits { get; set; }

        public RS232CharacterLength CharacterLength { get; set; }

        /// <summary>
        /// 19200 baud, 8 bits, no parity, one stop bit, data to the default radio.
        /// </summary>
        public void SetDefault(System.Enum mask = null)
        {
            // TimeOut, TimeGuard, MaxPduSize and the PLL clock keep their current values.
            BaudRate = 19200;
            CharacterLength = RS232CharacterLength._8_bits;
            ParityType = RS232ParityType.NoParity;
            NumberOfStopBits = RS232NumberOfStopBits._1_bit;
            DataDestinationAddress = new Radio();
        }

        public void RenderParameters(Stream stream)
        {
            // The seven data words go into a separate buffer first, so that the CRC covers exactly
            // those 28 bytes and can be written ahead of them.
            using (MemoryStream configStream = new MemoryStream())
            {
                // 04: PLL Clock
                ConverterBinaryLE.WriteInt32(configStream, (Int32)m_iPLLClock);
                // 08: Baud rate
                ConverterBinaryLE.WriteInt32(configStream, (int)BaudRate);
                // 12: Char Param
                ConverterBinaryLE.WriteInt32(configStream, (int)((uint)ParityType | (uint)NumberOfStopBits | (uint)CharacterLength));
                // 16: Time out
                ConverterBinaryLE.WriteInt32(configStream, (int)TimeOut);
                // 20: Time Guard
                ConverterBinaryLE.WriteInt32(configStream, (int)TimeGuard);
                // 24: Net Address
                ConverterBinaryLE.WriteInt32(configStream, (int)DataDestinationAddress.Address);
                // 28: Max PDU Size
                ConverterBinaryLE.WriteInt32(configStream, (int)MaxPduSize);

                // 0: CRC Calculation
                ConverterBinaryLE.WriteInt32(stream, (int)Formatter.calc_crc16(configStream));

                // MemoryStream.WriteTo copies the whole buffer regardless of its position, so the
                // payload follows the CRC word wherever calc_crc16 left the position.
                configStream.WriteTo(stream);
            }
        }

        public override string ToString()
        {
            var sBuilder = new StringBuilder();

            sBuilder.AppendLine("RS232Config:");
            sBuilder.AppendLine("  BaudRate: " + BaudRate.ToString());
            sBuilder.AppendLine("  ParityType: " + ParityType.ToString());
            sBuilder.AppendLine("  NumberOfStopBits: " + NumberOfStopBits.ToString());
            sBuilder.AppendLine("  CharacterLength: " + CharacterLength.ToString());
            sBuilder.AppendLine("  TimeOut: " + TimeOut.ToString());
            sBuilder.AppendLine("  TimeGuard: " + TimeGuard.ToString());
            // DataDestinationAddress is null on a parameterless instance until SetDefault or the
            // setter assigns it.
            if (DataDestinationAddress != null)
                sBuilder.AppendLine(string.Format("  DataDestination CaiId: {0} RadioId: {1}", DataDestinationAddress.CAI, DataDestinationAddress.ID));
            sBuilder.AppendLine("  MaxPduSize: " + MaxPduSize.ToString());

            return sBuilder.ToString();
        }


        #region IDataErrorInfo Members

        public string Error
        {
            // There is no object-level error; validation happens per property through the indexer.
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                // Null means valid, and property names not listed in the switch are never
                // reported.
                string result = null;
                switch (columnName)
                {
                    case "TimeOut":
                        if (TimeOut < 16 || TimeOut > 65535)
                        {
                            result = "Enter a value in range: 16 - 65535";
                        }
                        break;

                    case "TimeGuard":
                        if (TimeGuard < 0 || TimeGuard > 255)
                        {
                            result = "Enter a value in range: 0 - 255";
                        }
                        break;

                }
                return result;
            }
        }

        #endregion
    }
}
