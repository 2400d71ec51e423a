using System;
using System.IO;
using BelneLin.Common;
using BelneLin.Swift;

namespace BelneLin.SwiftV2.Agent.Properties
{
    /// <summary>
    /// A fixed-size block of an agent's configuration record: a 32-bit word holding the CRC-16 of
    /// the payload, then the payload. A block is correct when the stored CRC matches.
    /// </summary>
    public abstract class CAgentBlock
    {
        private readonly uint m_crc;
        protected readonly byte[] m_payload;

        protected CAgentBlock(int payloadLength, byte[] data, ref int offset)
        {
            m_crc = ConverterBinaryLE.ReadUInt32(data, offset);
            m_payload = new byte[payloadLength];
            Array.Copy(data, offset + 4, m_payload, 0, payloadLength);
            offset += 4 + payloadLength;
        }

        public bool IsCorrect => m_crc == Formatter.calc_crc16(m_payload);

        /// <summary>
        /// Writes the block with a CRC taken over the payload as it is now.
        /// </summary>
        public void RenderParameters(Stream stream)
        {
            ConverterBinaryLE.WriteUInt32(stream, Formatter.calc_crc16(m_payload));
            stream.Write(m_payload, 0, m_payload.Length);
        }
    }

    /// <summary>
    /// Model (byte 0), firmware version (bytes 4–7) and serial number (bytes 8–11).
    /// </summary>
    public class CModelInfo : CAgentBlock
    {
        public CModelInfo(byte[] data, ref int offset) : base(12, data, ref offset) { }

        public EModels Model => (EModels)m_payload[0];
    }

    /// <summary>
    /// When the record was programmed (bytes 0–3, packed as Formatter.DateTimeToInt).
    /// </summary>
    public class CProgDateTimeInfo : CAgentBlock
    {
        public CProgDateTimeInfo(byte[] data, ref int offset) : base(12, data, ref offset) { }
    }

    public class CNetConfig : CAgentBlock
    {
        public CNetConfig(byte[] data, ref int offset) : base(60, data, ref offset) { }
    }

    public class CNrfConfig : CAgentBlock
    {
        public CNrfConfig(byte[] data, ref int offset) : base(28, data, ref offset) { }
    }

    public class CRS232Setting : CAgentBlock
    {
        public CRS232Setting(byte[] data, ref int offset) : base(56, data, ref offset) { }
    }

    public class CChannelsConfig : CAgentBlock
    {
        public CChannelsConfig(byte[] data, ref int offset) : base(436, data, ref offset) { }
    }

    public class CAudioSetting : CAgentBlock
    {
        public CAudioSetting(byte[] data, ref int offset) : base(60, data, ref offset) { }
    }
}
