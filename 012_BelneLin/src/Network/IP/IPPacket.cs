/*
 * Parses an IPv4 header and its payload out of a byte buffer, and renders a packet back from field
 * values, holding each header field in its own member. The parsing constructor reads the fixed
 * 20-byte header and cuts the payload to the smaller of the declared total length and the bytes
 * actually present. Unless only the header was requested, it also checks the stored header
 * checksum with CalcChecksum. Render rebuilds the header from the current field values,
 * recomputing total length and checksum, so properties can be edited freely between parsing and
 * rendering. Dump formats the same fields as text.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

using BelneLin.Common;

namespace BelneLin.Network.IP
{
    /// <summary>
    /// Представляет IP-пакет
    /// </summary>
    public class IPPacket
    {
        /// <summary>
        /// Defaults for a packet built with the parameterless constructor: version 4, a 20-byte
        /// header with no options and a time to live of 128.
        /// </summary>
        private byte m_version = 4;
        /// <summary>
        /// Held in bytes, not in the 4-byte words of the wire field; the parser multiplies by 4 and
        /// Render divides by 4.
        /// </summary>
        private byte m_headerLength = 20;
        private byte m_typeOfService = 0;
        private bool m_headerOnly = false;
        private ushort m_identification = 0;
        private byte m_flags = 0;
        private ushort m_fragmentOffset = 0;
        private byte m_timeToLive = 128;
        private ProtocolType m_IPProtocol = ProtocolType.Unknown;
        private IPAddress m_sourceAddress = IPAddress.None;
        private IPAddress m_destinationAddress = IPAddress.None;
        /// <summary>
        /// Null means the checksum was not checked: header-only parsing, a zero checksum field, or
        /// a packet built in code. Render does not update it.
        /// </summary>
        private bool? m_isValidCRC = null;
        private byte[] m_data = null;
        
        /// <summary>
        /// Создание IP-пакета
        /// </summary>
        public IPPacket()
        {
        }

        /// <summary>
        /// Создание IP-пакета из буфера 
        /// </summary>
        /// <param name="data">буфер</param>
        public IPPacket(byte[] data, int offset)
            : this(data, offset, false)
        {
        }

        /// <summary>
        /// Создание IP-пакета из буфера
        /// </summary>
        /// <param name="data">буфер</param>
        /// <param name="offset">смещение данных</param>
        /// <param name="headerOnly">признак проверки только заголовка</param>
        public IPPacket(byte[] data, int offset, bool headerOnly)
        {
            // A full 20-byte fixed header must follow offset, or the field reads below would run
            // past the buffer.
            if (offset < 0 || data.Length - offset < 20)
            {
                throw new Exception("Invalid IP Packet");
            }

            m_headerOnly = headerOnly;
            m_version = (byte)(data[offset] >> 4);
            // The low nibble counts 32-bit words, so a first byte of 0x45 gives 5 * 4 = 20 bytes.
            m_headerLength = (byte)((data[offset] & 0x0f) * 4);
            m_typeOfService = data[offset + 1];
            ushort totalLength = ConverterBinaryBE.ReadUInt16(data, offset + 2);
            m_identification = ConverterBinaryBE.ReadUInt16(data, offset + 4);
            // Flags are the top three bits of byte 6; the same 16-bit word with those bits masked
            // off gives the 13-bit fragment offset.
            m_flags = (byte)((data[offset + 6] & 0xE0) >> 5);
            m_fragmentOffset = (ushort)(ConverterBinaryBE.ReadUInt16(data, offset + 6) & 0x1FFF);
            m_timeToLive = data[offset + 8];
            m_IPProtocol = (ProtocolType)data[offset + 9];
            // IPAddress(long) expects the first octet in the lowest byte, so reading the four wire
            // bytes little-endian keeps address order: C0 A8 00 01 is read as 0x0100A8C0, which is
            // 192.168.0.1.
            m_sourceAddress = new System.Net.IPAddress((long)ConverterBinaryLE.ReadUInt32(data, offset + 12));
            m_destinationAddress = new System.Net.IPAddress((long)ConverterBinaryLE.ReadUInt32(data, offset + 16));

            // A zero total length is taken to mean the rest of the buffer.
            if (totalLength == 0)
            {
                totalLength = (ushort)(data.Length - offset);
            }

            // With headerOnly a truncated capture is accepted; otherwise the buffer must hold the
            // whole declared packet.
            if (headerOnly == false)
            {
                if (totalLength > data.Length - offset)
                {
                    throw new Exception("Invalid IP Packet");
                }
            }

            // The header must fit inside both the declared length and the bytes present, or the
            // payload size below would be negative.
            if (m_headerLength > Math.Min(totalLength, data.Length - offset))
            {
                throw new Exception("Invalid IP Packet");
            }

            // In header-only mode, a declared total of 60 with 40 bytes present and a 20-byte
            // header keeps 20 payload bytes. Option bytes between byte 20 and the header end are
            // not kept in any field.
            m_data = new byte[Math.Min(totalLength, data.Length - offset) - m_headerLength];
            Array.Copy(data, offset + m_headerLength, m_data, 0, m_data.Length);

            if (headerOnly == false)
            {
                ushort crc = ConverterBinaryBE.ReadUInt16(data, offset + 10);
                // A zero checksum field is left unchecked, and IsValidCRC stays null.
                if (crc != 0)
                {
                    // CalcChecksum skips the checksum field itself, so its result compares
                    // directly with the stored value.
                    ushort calcCRC = CalcChecksum(data, offset, m_headerLength);
                    m_isValidCRC = calcCRC == crc;
                }
            }
        }

        /// <summary>
        /// Возвращает или устанавливает версию
        /// </summary>
        public byte Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает длину заголовка
        /// </summary>
        public byte HeaderLength
        {
            get { return m_headerLength; }
            set { m_headerLength = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает значение поля Type of Service
        /// </summary>
        public byte TypeOfService
        {
            get { return m_typeOfService; }
            set { m_typeOfService = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает значение поля Identification
        /// </summary>
        public ushort Identification
        {
            get { return m_identification; }
            set { m_identification = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает значение поля Flags
        /// </summary>
        public byte Flags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает значение поля Fragment Offset
        /// </summary>
        public ushort FragmentOffset
        {
            get { return m_fragmentOffset; }
            set { m_fragmentOffset = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает значение поля Time To Live
        /// </summary>
        public byte TimeToLive
        {
            get { return m_timeToLive; }
            set { m_timeToLive = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает значение поля протокола
        /// </summary>
        public ProtocolType IPProtocol
        {
            get { return m_IPProtocol; }
            set { m_IPProtocol = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает адрес источника
        /// </summary>
        public IPAddress SourceAddress
        {
            get { return m_sourceAddress; }
            set { m_sourceAddress = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает адрес назначения
        /// </summary>
        public IPAddress DestinationAddress
        {
            get { return m_destinationAddress; }
            set { m_destinationAddress = value; }
        }

        /// <summary>
        /// Возвращает признак валидности контрольной суммы
        /// </summary>
        public bool? IsValidCRC
        {
            get { return m_isValidCRC; }
        }

        /// <summary>
        /// Возвращает или устанавливает данные в пакете
        /// </summary>
        public byte[] Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        /// <summary>
        /// Рендерит IP-пакет в буфер
        /// </summary>
        /// <returns>буфер</returns>
        public byte[] Render()
        {
            // The size is header plus payload. Bytes from 20 up to m_headerLength are never
            // written, so any options come out as zeros.
            byte[] buffer = new byte[m_headerLength + (m_data == null ? 0 : m_data.Length)];
            buffer[0] = (byte)(((m_version & 0x0f) << 4) | ((m_headerLength / 4) & 0x0F));
            buffer[1] = m_typeOfService;
            // Total length comes from the rendered size, not from anything parsed earlier.
            ConverterBinaryBE.WriteUInt16(buffer, 2, (ushort)buffer.Length);
            ConverterBinaryBE.WriteUInt16(buffer, 4, m_identification);
            ConverterBinaryBE.WriteUInt16(buffer, 6, (ushort)((m_flags & 0x03) << 13 | (m_fragmentOffset & 0x1FFF)));
            buffer[8] = m_timeToLive;
            buffer[9] = (byte)m_IPProtocol;
            // GetAddressBytes gives octets in network order; four of them are copied into each
            // address field.
            Buffer.BlockCopy(SourceAddress.GetAddressBytes(), 0, buffer, 12, 4);
            Buffer.BlockCopy(DestinationAddress.GetAddressBytes(), 0, buffer, 16, 4);
            // Every other header field is written before the checksum is computed. Its own field
            // is still zero here and is skipped anyway.
            ushort crc = CalcChecksum(buffer, 0, m_headerLength);
            ConverterBinaryBE.WriteUInt16(buffer, 10, crc);
            if (m_data != null)
            {
                Buffer.BlockCopy(m_data, 0, buffer, m_headerLength, m_data.Length);
            }

            return buffer;
        }

        /// <summary>
        /// Вычисляет КС
        /// </summary>
        /// <param name="data">массив данных</param>
        /// <param name="offset">смещение</param>
        /// <param name="length">длина</param>
        public static ushort CalcChecksum(byte[] data, int offset, int length)
        {
            // сложение всех слов в заголовке
            uint result = 0;
            // Sums the header as big-endian 16-bit words, stepping by 2. Header lengths are
            // multiples of 4, so no odd byte is left over.
            for (int i = 0; i < length; i += 2)
            {
                // Offset 10 from the header start is the checksum field itself. Leaving it out
                // lets the same routine serve both verification and rendering.
                if (i == 10) // исключаем текущую crc в рассчитываемости
                {
                    continue;
                }

                result += ConverterBinaryBE.ReadUInt16(data, offset + i);
            }

            // Add high 16 bits to low 16 bits
            while ((result >> 16) != 0)
            {
                // Folds carries back into the low 16 bits until none remain, so 0x2A3B7 becomes
                // 0xA3B7 + 0x2 = 0xA3B9.
                result = (result & 0xFFFF) + (result >> 16);
            }

            // The one's complement of the folded sum, cut to 16 bits, is the checksum; a sum of
            // 0xFFFF gives 0.
            return (ushort)(~result); // инверзия бит
        }

        /// <summary>
        /// Возвращает дамп
        /// </summary>
        /// <returns>дамп</returns>
        public string Dump()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Version: " + m_version.ToString());
            sb.AppendLine("HeaderLength: " + m_headerLength.ToString());
            sb.AppendLine("TypeOfService: " + m_typeOfService.ToString());
            sb.AppendLine("Identification: " + m_identification.ToString());
            sb.AppendLine("Flags: " + m_flags.ToString());
            sb.AppendLine("FragmentOffset: " + m_fragmentOffset.ToString());
            sb.AppendLine("TimeToLive: " + m_timeToLive.ToString());
            sb.AppendLine("IPProtocol: " + m_IPProtocol.ToString());
            sb.AppendLine("SourceAddress: " + m_sourceAddress.ToString());
            sb.AppendLine("DestinationAddress: " + m_destinationAddress.ToString());
            // The CRC line appears only when the checksum was actually checked.
            if (m_isValidCRC != null)
            {
                sb.AppendLine("CRC: " + (m_isValidCRC == true ? "OK" : "INVALID"));
            }
            sb.AppendLine("Data: 0x" + (m_data == null ? string.Empty : ConverterString.ArrayToHex(m_data)));

            return sb.ToString();
        }
    }
}
