/*
 * Parses an RTP packet from a byte range, renders one back, and offers static checks that tell RTP
 * from RTCP in a raw buffer. The parsing constructor walks the header in wire order: the 12-byte
 * fixed part, the CSRC list, the optional extension, and finally the trailing padding, which it
 * strips. It throws whenever a part runs past the given length. Render and RenderWithLength size a
 * fresh buffer with calcPacketLength and fill it with renderData, so the two must agree on layout.
 * IsRtp asks IsRtcp first, so a buffer that passes both checks counts as RTCP.
 */
using System;
using System.Text;

using BelneLin.Common;
using BelneLin.Network.Audio;

namespace BelneLin.Network.IP
{
    /// <summary>
    /// Представляет пакет RTP
    /// </summary>
    public class RTPPacket : IRTPPacket
    {
        /// <summary>
        /// Set only by parsing and read-only from outside; renderData writes version 2 whatever
        /// this holds.
        /// </summary>
        private byte m_version = 2;
        private bool m_marker = false;
        private byte m_payloadType = 0;
        private ushort m_sequenceNumber = 0;
        private uint m_timestamp = 0;
        private uint m_ssrc = 0;
        /// <summary>
        /// Null means no CSRC list; the parser creates one only when the count in the first byte is
        /// above zero.
        /// </summary>
        private uint[] m_csrc = null;
        private bool m_hasHeaderExtention = false;
        private ushort m_headerExtentionProfile = 0;
        /// <summary>
        /// Held without the extension's 4-byte header. When rendered it is padded with zeros to a
        /// multiple of 4 bytes.
        /// </summary>
        private byte[] m_headerExtentionPayload = null;
        private byte[] m_payload = null;

        /// <summary>
        /// Создание пакета
        /// </summary>
        public RTPPacket()
        {
        }

        /// <summary>
        /// Создание пакета из буфера
        /// </summary>
        /// <param name="buffer">буфер</param>
        public RTPPacket(RTPBuffer buffer)
            : this(buffer.Buffer, 0, buffer.Length)
        {
        }

        /// <summary>
        /// Создание пакета из буфера
        /// </summary>
        /// <param name="data">буфер</param>
        public RTPPacket(byte[] data)
            : this(data, 0, data.Length)
        {
        }

        /// <summary>
        /// Создание пакета из буфера
        /// </summary>
        /// <param name="data">буфер</param>
        /// <param name="offset">смещение</param>
        /// <param name="length">длина</param>
        public RTPPacket(byte[] data, int offset, int length)
        {
            // The range from offset to offset + length must lie inside data and hold at least the
            // 12-byte fixed header. Comparing offset with data.Length - length does not overflow,
            // as offset + length could.
            if (offset < 0 || length < 12 || offset > data.Length - length)
            {
                throw new Exception("Invalid RTP Packet");
            }

            // First byte layout: version in the top two bits, padding bit 5, extension bit 4, CSRC
            // count in the low four bits. For 0x90 that is version 2, extension set, no padding
            // and no CSRCs.
            m_version = (byte)(data[offset] >> 6);
            m_hasHeaderExtention = (data[offset] & (1 << 4)) != 0;
            int csrcCount = data[offset] & 0x0f;
            // Second byte: marker in the top bit, payload type in the low seven bits.
            m_marker = (data[offset + 1] & (1 << 7)) != 0;
            m_payloadType = (byte)(data[offset + 1] & 0x7f);
            m_sequenceNumber = ConverterBinaryBE.ReadUInt16(data, offset + 2);
            m_timestamp = ConverterBinaryBE.ReadUInt32(data, offset + 4);
            m_ssrc = ConverterBinaryBE.ReadUInt32(data, offset + 8);

            // payloadIndex is the packet-relative start of the next section. After the headers it
            // marks where the payload begins.
            int payloadIndex = 12;

            if (csrcCount > 0)
            {
                // Each CSRC takes 4 bytes. With 3 CSRCs the list covers bytes 12 to 23, so length
                // must be at least 24.
                if (length < payloadIndex + csrcCount * 4)
                {
                    throw new Exception("Invalid RTP Packet");
                }

                m_csrc = new uint[csrcCount];
                for (int i = 0; i < csrcCount; i++)
                {
                    m_csrc[i] = ConverterBinaryBE.ReadUInt32(data, offset + payloadIndex);
                    payloadIndex += 4;
                }
            }

            if (m_hasHeaderExtention)
            {
                if (length < payloadIndex + 4)
                {
                    throw new Exception("Invalid RTP Packet");
                }

                m_headerExtentionProfile = ConverterBinaryBE.ReadUInt16(data, offset + payloadIndex);
                // The length word counts 32-bit words after the 4-byte extension header, so a
                // value of 2 means 8 extension bytes.
                int headerExtentionLength = ConverterBinaryBE.ReadUInt16(data, offset + payloadIndex + 2) * 4;
                payloadIndex += 4;
                if (length < payloadIndex + headerExtentionLength)
                {
                    throw new Exception("Invalid RTP Packet");
                }
                m_headerExtentionPayload = new byte[headerExtentionLength];
                Buffer.BlockCopy(data, offset + payloadIndex, m_headerExtentionPayload, 0, headerExtentionLength);
                payloadIndex += headerExtentionLength;
            }

            int paddingOctet = 0;
            // When the padding bit is set, the last byte gives the number of padding bytes, itself
            // included, and they are dropped from the payload.
            if ((data[offset] & (1 << 5)) != 0)
            {
                paddingOctet = data[offset + length - 1];
            }

            // With length 172, a 12-byte header and 4 padding bytes, the payload is 156 bytes. A
            // negative result means padding plus headers claim more bytes than the packet holds.
            int payloadLength = length - paddingOctet - payloadIndex;
            if (payloadLength < 0)
            {
                throw new Exception("Invalid RTP Packet");
            }
            // An empty payload becomes an empty array, not null.
            m_payload = new byte[payloadLength];
            if (payloadLength > 0)
            {
                Buffer.BlockCopy(data, offset + payloadIndex, m_payload, 0, payloadLength);
            }
        }

        /// <summary>
        /// Возвращает версию
        /// </summary>
        public byte Version
        {
            get { return m_version; }
        }

        /// <summary>
        /// Возвращает или устанавливает марку
        /// </summary>
        public bool Marker
        {
            get { return m_marker; }
            set { m_marker = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает тип полезной нагрузки
        /// </summary>
        public byte PayloadType
        {
            get { return m_payloadType; }
            set { m_payloadType = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает номер последовательности
        /// </summary>
        public ushort SequenceNumber
        {
            get { return m_sequenceNumber; }
            set { m_sequenceNumber = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает метку времени
        /// </summary>
        public uint Timestamp
        {
            get { return m_timestamp; }
            set { m_timestamp = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает SSRC
        /// </summary>
        public uint SSRC
        {
            get { return m_ssrc; }
            set { m_ssrc = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает CSRC
        /// </summary>
        public uint[] CSRC
        {
            get { return m_csrc; }
            set { m_csrc = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает признак наличия расширения в заголовке
        /// </summary>
        public bool HasHeaderExtention
        {
            get { return m_hasHeaderExtention; }
            set { m_hasHeaderExtention = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает тип расширения заголовка
        /// </summary>
        public ushort HeaderExtentionProfile
        {
            get { return m_headerExtentionProfile; }
            set { m_headerExtentionProfile = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает расширение заголовка
        /// </summary>
        public byte[] HeaderExtentionPayload
        {
            get { return m_headerExtentionPayload; }
            set { m_headerExtentionPayload = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает полезную нагрузку
        /// </summary>
        public byte[] Payload
        {
            get { return m_payload; }
            set { m_payload = value; }
        }

        /// <summary>
        /// Возвращает длину полезной нагрузки
        /// </summary>
        public int PayloadLength
        {
            get { return m_payload == null ? 0 : m_payload.Length; }
        }

        /// <summary>
        /// Вычисляет длину пакета
        /// </summary>
        /// <returns>длина</returns>
        private int calcPacketLength()
        {
            // Mirrors the layout renderData writes: 12 fixed bytes, 4 per CSRC, and the 4-byte
            // extension header plus its payload rounded up to whole words. A 5-byte extension
            // payload takes 8 bytes. No padding is added.
            int length = 12;
            if (m_hasHeaderExtention == true)
            {
                length += 4;
                if (m_headerExtentionPayload != null)
                {
                    length += ((m_headerExtentionPayload.Length + 3) / 4) * 4;
                }
            }
            if (m_csrc != null)
            {
                length += m_csrc.Length * 4;
            }
            if (m_payload != null)
            {
                length += m_payload.Length;
            }

            return length;
        }

        /// <summary>
        /// Рендерит данные во внутренний буфер
        /// </summary>
        /// <param name="data">внутренний буфер</param>
        /// <param name="offset">смещение</param>
        private void renderData(byte[] data, int offset)
        {
            // 4 << 5 is 0x80, which puts 2 in the top two version bits; the padding bit is never
            // set. Bits are OR-ed in, so the target bytes must start at zero, as the fresh arrays
            // from Render and RenderWithLength do.
            data[offset] |= (byte)(4 << 5);
            if (m_hasHeaderExtention == true)
            {
                data[offset] |= (byte)(1 << 4);
            }
            if (m_csrc != null)
            {
                // Only the low four bits fit the CSRC count field.
                data[offset] |= (byte)(m_csrc.Length & 0x0F);
            }
            if (m_marker == true)
            {
                data[offset + 1] |= (byte)(1 << 7);
            }
            data[offset + 1] |= (byte)(m_payloadType & 0x7F);
            ConverterBinaryBE.WriteUInt16(data, offset + 2, m_sequenceNumber);
            ConverterBinaryBE.WriteUInt32(data, offset + 4, m_timestamp);
            ConverterBinaryBE.WriteUInt32(data, offset + 8, m_ssrc);
            // From here offset moves past each section as it is written, so later sections follow
            // on directly.
            offset += 12;

            if (m_csrc != null)
            {
                for (int i = 0; i < m_csrc.Length && i < 16; i++)
                {
                    ConverterBinaryBE.WriteUInt32(data, offset, m_csrc[i]);
                    offset += 4;
                }
            }

            if (m_hasHeaderExtention == true)
            {
                ConverterBinaryBE.WriteUInt16(data, offset, m_headerExtentionProfile);
                // count is the extension length in 32-bit words, rounded up, so a 6-byte payload
                // gives 2.
                int count = m_headerExtentionPayload == null ? 0 : (m_headerExtentionPayload.Length + 3) / 4;
                ConverterBinaryBE.WriteUInt16(data, offset + 2, (ushort)count);
                offset += 4;

                if (m_headerExtentionPayload != null)
                {
                    Buffer.BlockCopy(m_headerExtentionPayload, 0, data, offset, m_headerExtentionPayload.Length);
                    // Advancing by whole words leaves the untouched zero bytes in the buffer as
                    // the extension's padding.
                    offset += count * 4;
                }
            }

            if (m_payload != null)
            {
                Buffer.BlockCopy(m_payload, 0, data, offset, m_payload.Length);
            }
        }
        
        /// <summary>
        /// Возвращает признак, что буфер данных содержит RTP-пакет
        /// </summary>
        /// <param name="data">буфер данных</param>
        public static bool IsRtp(byte[] data)
        {
            // Applies the same structural checks as the parsing constructor, at offset 0 over the
            // whole array, but returns false instead of throwing.
            if (data.Length < 12)
            {
                return false; // слишком короткий для RTP
            }

            byte version = (byte)(data[0] >> 6);
            if (version != 2)
            {
                return false; // без версии не разбирает
            }

            // An RTCP buffer also has version 2 and may pass the RTP length checks, so it is ruled
            // out first.
            if (IsRtcp(data) == true)
            {
                return false; // RTCP-пакет разбирается отдельно
            }

            /// проверяется заголовок
            bool hasHeaderExtention = (data[0] & (1 << 4)) != 0;
            int csrcCount = data[0] & 0x0F;
            int payloadIndex = 12;
            if (csrcCount > 0)
            {
                payloadIndex += csrcCount * 4;
                if (data.Length < payloadIndex)
                {
                    return false; // недостаточная длина
                }
            }
            if (hasHeaderExtention == true)
            {
                if (data.Length < payloadIndex + 4)
                {
                    return false; // недостаточная длина
                }
                int headerExtentionLength = ConverterBinaryBE.ReadUInt16(data, payloadIndex + 2) * 4;
                payloadIndex += 4;
                if (data.Length < payloadIndex + headerExtentionLength)
                {
                    return false; // недостаточная длина
                }
                payloadIndex += headerExtentionLength;
            }

            /// проверяется хвост
            int paddingOctet = 0;
            if ((data[0] & (1 << 5)) != 0)
            {
                paddingOctet = data[data.Length - 1];
                // Unlike the constructor, this check rejects a set padding bit with a zero count.
                if (paddingOctet == 0)
                {
                    return false;
                }
            }
            // With 40 bytes, a 12-byte header and a padding count of 30, the result is -2 and the
            // buffer is rejected.
            if (data.Length - paddingOctet - payloadIndex < 0)
            {
                return false; // мусор
            }
            
            return true;
        }

        /// <summary>
        /// Возвращает признак, что буфер данных содержит RTCP-пакет
        /// </summary>
        /// <param name="data">буфер данных</param>
        /// <returns>признак</returns>
        public static bool IsRtcp(byte[] data)
        {
            return isRtcp(data, 0, data.Length);
        }
        
        /// <summary>
        /// Возвращает признак наличия RTCP-пакетов в буфере
        /// </summary>
        /// <param name="data">буфер данных</param>
        /// <param name="offset">смещение</param>
        /// <param name="length">длина</param>
        private static bool isRtcp(byte[] data, int offset, int length)
        {
            // Walks a compound RTCP buffer one packet at a time. Every packet must pass the
            // checks, and the last must end exactly at the end of the range.
            if (length < 4) // слишком короткий для RTCP
            {
                return false;
            }

            // проверка заголовка RTCP
            byte version = (byte)(data[offset] >> 6);
            if (version != 2)
            {
                return false; // без версии не разбирает
            }
            // Only packet types 192 to 223 in the second byte are accepted; any other value means
            // not RTCP.
            if (data[offset + 1] < 192 || data[offset + 1] > 223) // закладываемся только на определенный диапазон
            {
                return false;
            }
            // The length word counts 32-bit words minus one, so 4 is added for the header word: a
            // value of 6 gives 28 bytes.
            int headerLength = ConverterBinaryBE.ReadUInt16(data, offset + 2) * 4 + 4;
            if (headerLength == length)
            {
                return true; // проверяется последний пакет
            }
            if (headerLength > length)
            {
                return false; // выходит за пределы данных
            }
            // Checks the rest the same way. In a 60-byte buffer whose first packet is 28 bytes,
            // the next 32 bytes are checked.
            return isRtcp(data, offset + headerLength, length - headerLength); // проверка следующего за данными пакета
        }

        /// <summary>
        /// Удаляет CSRC
        /// </summary>
        public void RemoveCSRC()
        {
            // Afterwards Render writes a zero CSRC count and no list.
            m_csrc = null;
        }

        /// <summary>
        /// Рендерит пакет в буфер
        /// </summary>
        public RTPBuffer Render()
        {
            byte[] packetBuffer = new byte[calcPacketLength()];
            renderData(packetBuffer, 0);
            return new RTPBuffer(packetBuffer, packetBuffer.Length);
        }

        /// <summary>
        /// Рендерит пакет в буфер с начальной длиной
        /// </summary>
        public RTPBuffer RenderWithLength()
        {
            // Reserves two leading bytes for a big-endian length that counts only the RTP packet,
            // not the prefix. A 172-byte packet gives a 174-byte buffer starting 0x00 0xAC.
            byte[] packetBuffer = new byte[calcPacketLength() + 2];
            renderData(packetBuffer, 2);
            ConverterBinaryBE.WriteUInt16(packetBuffer, 0, (ushort)(packetBuffer.Length - 2));

            return new RTPBuffer(packetBuffer, packetBuffer.Length);
        }

        /// <summary>
        /// Заполняет буфер дампом
        /// </summary>
        /// <param name="sb">массив символов</param>
        public void Dump(StringBuilder sb)
        {
            // Appends to the caller's builder so the dump can be joined with other output; the
            // parameterless overload wraps this one.
            sb.AppendLine("Version: " + Version.ToString());
            sb.AppendLine("HasHeaderExtention: " + HasHeaderExtention.ToString());
            sb.AppendLine("Marker: " + Marker.ToString());
            sb.AppendLine("PayloadType: 0x" + PayloadType.ToString("X2"));
            sb.AppendLine("SequenceNumber: " + SequenceNumber.ToString());
            sb.AppendLine("Timestamp: " + Timestamp.ToString());
            sb.AppendLine("SSRC: " + SSRC.ToString());
            if (CSRC != null)
            {
                foreach (uint value in CSRC)
                {
                    sb.AppendLine("CSRC: " + value.ToString());
                }
            }
            sb.AppendLine("HeaderExtentionProfile: " + HeaderExtentionProfile.ToString());
            if (HeaderExtentionPayload != null)
            {
                sb.AppendLine("HeaderExtentionPayload: 0x" + ConverterString.ArrayToHex(HeaderExtentionPayload));
            }
            if (Payload != null)
            {
                sb.AppendLine("Payload: 0x" + ConverterString.ArrayToHex(Payload));
            }
        }
        /// <summary>
        /// Возвращает дамп
        /// </summary>
        /// <returns>дамп</returns>
        public string Dump()
        {
            StringBuilder sb = new StringBuilder();

            Dump(sb);

            return sb.ToString();
        }
    }
}
