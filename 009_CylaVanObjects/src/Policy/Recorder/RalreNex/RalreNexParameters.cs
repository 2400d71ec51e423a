/*
 * Writes and reads RalreNex settings as a version byte, a one-byte codec ID and the
 * control-session flag. Deserialize keeps the current value of any field the stored version lacks,
 * so older data still loads.
 */
using System.IO;
using GALVETIX.Audio;

namespace CylaVan.Objects.Policy.Recorder.RalreNex
{
    /// <summary>
    /// RalreNex recorder settings: codec and control-session flag.
    /// </summary>
    public class RalreNexParameters : RecorderParameters
    {
        #region Class constants

        private const byte C_VERSION = 3;

        #endregion

        #region Private fields

        /// <summary>
        /// Opus by default; kept when version-1 data is read.
        /// </summary>
        private AudioCodecInfo m_codec = AudioCodecInfo.Opus;
        /// <summary>
        /// Defaults to true and stays that way for data older than version 3.
        /// </summary>
        private bool m_controlSession = true;

        #endregion

        #region Public constructors and destructor

        public RalreNexParameters()
        {
            // Do nothing ^_^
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

        public bool ControlSession
        {
            get
            {
                return m_controlSession;
            }
            set
            {
                m_controlSession = value;
            }
        }

        #endregion

        #region RecorderParameters methods

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(m_codec.Id);
            writer.Write(m_controlSession);
        }

        public override void Deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();

            // Example: a version-2 payload has the codec byte but no flag, so ControlSession keeps
            // its current value, which is true on a new object.
            if (version >= 2)
            {
                // The codec is looked up again through GetCodec by the stored ID.
                m_codec = AudioCodecInfo.GetCodec(reader.ReadByte());
            }

            if (version >= 3)
            {
                m_controlSession = reader.ReadBoolean();
            }
        }

        #endregion
    }
}
