/*
 * Holds NexLog recorder settings: an audio codec and a port count per radio. After the base block
 * it writes a version byte, the codec's one-byte id and the port count as a ushort. Deserialize
 * reads them back in that order.
 */
using System.IO;
using GALVETIX.Audio;

namespace CylaVan.Objects.Policies.Recorder.NexLog
{
    public class NexLogParameters : RecorderParameters
    {
        private const byte C_VERSION = 1;
        private AudioCodecInfo m_codec;
        private int m_portCount = 100;

        public NexLogParameters()
        {
            // The default codec is looked up by its id.
            m_codec = AudioCodecInfo.GetCodec(8);
        }

        /// <summary>
        /// Audio codec
        /// </summary>
        public AudioCodecInfo Codec
        {
            get => m_codec;
            set => m_codec = value;
        }

        /// <summary>
        /// Port count per radio
        /// </summary>
        public int PortCount
        {
            get => m_portCount;
            set => m_portCount = value;
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(C_VERSION);
            writer.Write(m_codec.Id);
            // The count is truncated to 16 bits, e.g. 70000 is stored as 4464, and -1 is stored as
            // 65535.
            writer.Write((ushort)m_portCount);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // The version byte is skipped because only one layout exists.
            reader.ReadByte();
            // The codec is restored from its one-byte id with no fallback value.
            m_codec = AudioCodecInfo.GetCodec(reader.ReadByte());
            m_portCount = reader.ReadUInt16();
        }
    }
}
