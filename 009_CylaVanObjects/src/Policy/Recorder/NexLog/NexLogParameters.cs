/*
 * Holds NexLog recorder settings: an audio codec and a port count. Serialize writes a version
 * byte, the codec ID and the port count as an unsigned 16-bit value. Deserialize looks the codec
 * up again by ID with AudioCodecInfo.GetCodec.
 */
using System.IO;
using GALVETIX.Audio;

namespace CylaVan.Objects.Policy.Recorder.NexLog
{
    public class NexLogParameters : RecorderParameters
    {
        #region Class constants

        private const byte C_VERSION = 1;

        #endregion

        #region Private fields

        private AudioCodecInfo m_codec;
        /// <summary>
        /// The default is 100 ports.
        /// </summary>
        private int m_portCount = 100;

        #endregion

        #region Public constructors and destructor

        public NexLogParameters()
        {
            // ReSharper disable once IntroduceOptionalParameters.Global
            m_codec = AudioCodecInfo.GetCodec(8);
        }

        #endregion

        #region Public properties

        public AudioCodecInfo Codec
        {
            get
            {
                return m_codec;
            }
            set
            {
                m_codec = value;
            }
        }

        public int PortCount
        {
            get
            {
                return m_portCount;
            }
            set
            {
                m_portCount = value;
            }
        }

        #endregion

        #region RecorderParameters methods

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // Deserialize reads the ID back as one byte, so it round-trips only if it is written
            // as one byte.
            writer.Write(m_codec.Id);
            // The cast keeps the low 16 bits, so only values from 0 to 65535 round-trip; 70000
            // would read back as 4464.
            writer.Write((ushort)m_portCount);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // ReSharper disable once UnusedVariable
            var version = reader.ReadByte();

            // The version byte is not checked; the codec comes from GetCodec using the stored ID.
            m_codec = AudioCodecInfo.GetCodec(reader.ReadByte());
            m_portCount = reader.ReadUInt16();
        }

        #endregion
    }
}
