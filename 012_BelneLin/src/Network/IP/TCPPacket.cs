using System;
using System.Text;
using System.Net;

using BelneLin.Common;

namespace BelneLin.Network.IP
{
    /// <summary>
    /// Представляет TCP-пакет
    /// </summary>
    public class TCPPacket
    {
        /// <summary>
        /// Представляет установки управления в TCP
        /// </summary>
        [Flags]
        public enum ControlBits
        {
            FIN = 0x01,
            SYN = 0x02,
            RST = 0x04,
            PSH = 0x08,
            ACK = 0x10,
            URG = 0x20
        }

        private ushort m_sourcePort = 0;
        private ushort m_destinationPort = 0;
        private IPAddress m_sourceAddress = IPAddress.None;
        private IPAddress m_destinationAddress = IPAddress.None;
        private uint m_sequenceNumber = 0;
        private uint m_acknolegementNumber = 0;
        private byte m_dataOffset = 0;
        private ControlBits m_control = 0;
        private ushort m_window = 0;
        private ushort m_checksum = 0;
        private ushort m_urgentPointer = 0;
        private byte[] m_data = null;
        
        /// <summary>
        /// Создание TCP-пакета
        /// </summary>
        public TCPPacket()
        {
        }

        /// <summary>
        /// Создание TCP-пакета из буфера
        /// </summary>
        /// <param name="data">буфер данных</param>
        /// <param name="offset">смещение</param>
        public TCPPacket(byte[] data, int offset)
            :this(data, offset, false, IPAddress.None, IPAddress.None)
        {
        }

        /// <summary>
        /// Создание TCP-пакета из буфера
        /// </summary>
        /// <param name="data">буфер данных</param>
        /// <param name="offset">смещение</param>
        /// <param name="headerOnly">признак чтения только заголовка</param>
        public TCPPacket(byte[] data, int offset, bool headerOnly)
            : this(data, offset, headerOnly, IPAddress.None, IPAddress.None)
        {
        }

        /// <summary>
        /// Создание TCP-пакета из буфера
        /// </summary>
        /// <param name="data">буфер данных</param>
        /// <param name="offset">смещение</param>
        /// <param name="source">адрес источника</param>
        /// <param name="destination">адрес назначения</param>
        public TCPPacket(byte[] data, int offset, IPAddress source, IPAddress destination)
            : this(data, offset, false, source, destination)
        {
        }

        /// <summary>
        /// Создание TCP-пакета из буфера
        /// </summary>
        /// <param name="data">буфер данных</param>
        /// <param name="offset">смещение</param>
        /// <param name="headerOnly">признак чтения только заголовка</param>
        /// <param name="source">адрес источника</param>
        /// <param name="destination">адрес назначения</param>
        public TCPPacket(byte[] data, int offset, bool headerOnly, IPAddress source, IPAddress destination)
        {
            // 20 bytes is the minimum TCP header without options.
            if (offset < 0 || data.Length - offset < 20)
            {
                throw new Exception("Invalid TCP Packet");
            }

            m_sourceAddress = source;
            m_destinationAddress = destination;
            m_sourcePort = ConverterBinaryBE.ReadUInt16(data, offset);
            m_destinationPort = ConverterBinaryBE.ReadUInt16(data, offset + 2);
            m_sequenceNumber = ConverterBinaryBE.ReadUInt32(data, offset + 4);
            m_acknolegementNumber = ConverterBinaryBE.ReadUInt32(data, offset + 8);
            // The data offset field counts 32-bit words and is converted to bytes; 5 gives 20.
            m_dataOffset = (byte)((data[offset + 12] >> 4) * 4);
            // Only the six classic flag bits are kept; the higher bits of the byte are dropped.
            m_control = (ControlBits)(data[offset + 13] & 0x3F);
            m_window = ConverterBinaryBE.ReadUInt16(data, offset + 14);
            m_checksum = ConverterBinaryBE.ReadUInt16(data, offset + 16);
            m_urgentPointer = ConverterBinaryBE.ReadUInt16(data, offset + 18);
            if (headerOnly == false)
            {
                // Everything after the header up to the end of the buffer counts as data, since
                // TCP carries no length of its own.
                int length = data.Length - offset - m_dataOffset;
                // Rejects a data offset that points past the end of the buffer; in header-only
                // mode this check is skipped and Data stays null.
                if (length < 0)
                {
                    throw new Exception("Invalid TCP Packet");
                }
                m_data = new byte[length];
                Buffer.BlockCopy(data, offset + m_dataOffset, m_data, 0, length);
            }
        }

        /// <summary>
        /// Возвращает или устанавливает порт источника
        /// </summary>
        public ushort SourcePort
	    {
		    get { return m_sourcePort; }
		    set { m_sourcePort = value; }
	    }

        /// <summary>
        /// Возвращает или устанавливает порт назначения
        /// </summary>
        public ushort DestinationPort
        {
            get { return m_destinationPort; }
            set { m_destinationPort = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает IP-адрес источника
        /// </summary>
        public IPAddress SourceAddress
        {
            get { return m_sourceAddress; }
            set { m_sourceAddress = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает IP-адрес назначения
        /// </summary>
        public IPAddress DestinationAddress
        {
            get { return m_destinationAddress; }
            set { m_destinationAddress = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает номер передачи
        /// </summary>
        public uint SequenceNumber
        {
            get { return m_sequenceNumber; }
            set { m_sequenceNumber = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает номер подтверждения
        /// </summary>
        public uint AcknolegementNumber
        {
            get { return m_acknolegementNumber; }
            set { m_acknolegementNumber = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает смещени
        /// </summary>
        public byte DataOffset
        {
            get { return m_dataOffset; }
            set { m_dataOffset = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает управление
        /// </summary>
        public ControlBits Control
        {
            get { return m_control; }
            set { m_control = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает размер окна
        /// </summary>
        public ushort Window
        {
            get { return m_window; }
            set { m_window = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает КС
        /// </summary>
        public ushort Checksum
        {
            get { return m_checksum; }
            set { m_checksum = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает признак срочности отправки
        /// </summary>
        public ushort UrgentPointer
        {
            get { return m_urgentPointer; }
            set { m_urgentPointer = value; }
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
        /// Возвращает дамп
        /// </summary>
        /// <returns>дамп</returns>
        public virtual string Dump()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("TCP");
            sb.AppendLine("SourcePort: " + m_sourcePort.ToString());
            sb.AppendLine("DestinationPort: " + m_destinationPort.ToString());
            sb.AppendLine("SequenceNumber: " + m_sequenceNumber.ToString());
            sb.AppendLine("AcknolegementNumber: " + m_acknolegementNumber.ToString());
            sb.AppendLine("DataOffset: " + m_dataOffset.ToString());
            sb.AppendLine("Control: " + m_control.ToString());
            sb.AppendLine("Window: " + m_window.ToString());
            sb.AppendLine("UrgentPointer: " + m_urgentPointer.ToString());
            sb.AppendLine("Data: 0x" + ConverterString.ArrayToHex(m_data).ToString());
            
            return sb.ToString();
        }
    }
}
