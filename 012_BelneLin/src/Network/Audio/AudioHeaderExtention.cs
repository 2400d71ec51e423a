using BelneLin.Common;

namespace BelneLin.Network.Audio
{
    /// <summary>
    /// Базовый класс заголовка расширения аудиопотоков.
    /// </summary>
    public class AudioHeaderExtention
    {
        /// <summary>
        /// RSSI
        /// </summary>
        private short m_rssi;

        public AudioHeaderExtention()
        { 
        }

        /// <summary>
        /// Reads the first two bytes as a big-endian signed RSSI; the payload must hold at least
        /// two bytes.
        /// </summary>
        public AudioHeaderExtention(byte[] payload)
        {
            m_rssi = ConverterBinaryBE.ReadInt16(payload, 0);
        }

        /// <summary>
        /// Профиль расширения
        /// </summary>
        public static ushort Profile
        {
            get { return 0xFF; }
        }

        /// <summary>
        /// RSSI
        /// </summary>
        public short RSSI
        {
            get { return m_rssi; }
            set { m_rssi = value; }
        }

        /// <summary>
        /// Сформировать полезную нагрузку.
        /// </summary>
        public byte [] GetPayload()
        {
            // Two bytes big-endian, e.g. RSSI -90 gives 0xFF 0xA6.
            byte [] payload = new byte[2];
            ConverterBinaryBE.WriteInt16(payload, 0, m_rssi);
            return payload;
        }
    }
}
