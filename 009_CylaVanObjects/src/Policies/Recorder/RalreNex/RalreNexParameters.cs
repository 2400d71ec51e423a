/*
 * Appends a version byte, the codec's one-byte id and the control-session flag to the base block.
 * When older data lacks a field, its Opus and true defaults are kept.
 */
using System.IO;
using GALVETIX.Audio;

namespace CylaVan.Objects.Policies.Recorder.RalreNex
{
    /// <summary>
    /// RalreNex settings: the codec and whether a control session is used.
    /// </summary>
    public class RalreNexParameters : RecorderParameters
    {
        private const byte C_VERSION = 3;

        private AudioCodecInfo m_codec = AudioCodecInfo.Opus;
        private bool m_controlSession = true;
        
        public AudioCodecInfo Codec
        {
            get => m_codec;
            set => m_codec = value;
        }

        public bool ControlSession
        {
            get => m_controlSession;
            set => m_controlSession = value;
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(C_VERSION);
            writer.Write(m_codec.Id);
            writer.Write(m_controlSession);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            byte version = reader.ReadByte();
            // Version 1 blocks have no codec byte, so the current codec is kept.
            if (version >= 2)
            {
                m_codec = AudioCodecInfo.GetCodec(reader.ReadByte());
            }

            // Only version 3 blocks carry the control-session flag.
            if (version >=3)
            {
                m_controlSession = reader.ReadBoolean();
            }
        }
    }
}
