/*
 * Describes a fixed table of audio codecs, each identified by a one-byte id and a short name, and
 * derives per-codec facts from that id: sample rate, display name, whether frames vary in length,
 * and how many bytes a frame of a given duration occupies. The constructor is private, so the only
 * instances are the fourteen entries built in m_codecs. Callers reach them through GetCodec, the
 * named static properties or GetBestPcmCodec, and each of these searches that array. The
 * frame-size results are used by the frame reader and the file wrappers that slice payloads into
 * fixed-length frames.
 */
using System;

namespace BelneLin.SwiftV2.Audio
{
    public class AudioCodecInfo
    {
        #region Public Static Constants

        /// <summary>
        /// Public codec ids. Each one has exactly one entry in m_codecs and a case in both
        /// SampleRate and GetFrameSize, so adding an id means updating all three.
        /// </summary>
        public const byte C_PCMU_CODEC = 0;
        public const byte C_PCMA_CODEC = 8;
        public const byte C_OPUS_CODEC = 115;
        public const byte C_OPUSWB_CODEC = 116;
        public const byte C_AMBE_CODEC = 120;
        public const byte C_G729_CODEC = 18;
        public const byte C_SPEEX_CODEC = 111;
        public const byte C_SPEEXWB_CODEC = 112;
        public const byte C_AMR_CODEC = 110;
        public const byte C_AMRWB_CODEC = 114;
        public const byte C_PCM_CODEC_8000 = 121;
        public const byte C_PCM_CODEC_16000 = 122;
        public const byte C_PCM_CODEC_22050 = 123;
        public const byte C_PCM_CODEC_44100 = 124;

        #endregion


        #region Private Static Constants

        private const byte C_DEFAULT_CODEC_ID = C_PCM_CODEC_8000;
        private const byte C_DEFAULT_CODEC_SIP_ID = C_PCMU_CODEC;
        private const byte C_DEFAULT_STORE_ID = C_PCMU_CODEC;

        #endregion


        #region Private Read-only Members

        private readonly byte m_id;
        private readonly string m_name;

        #endregion


        #region Ctor

        private AudioCodecInfo(byte id, string name)
        {
            m_id = id;
            m_name = name;
        }

        #endregion


        #region Public Members

        public byte Id { get { return m_id; } }

        public string Name { get { return m_name; } }

        /// <summary>
        /// True only for the two OPUS ids. ReadFrame in AudioFrameInfo uses it to decide whether
        /// older sessions store an explicit length, and GetFrameSize returns 0 for these ids.
        /// </summary>
        public bool IsVariableLength
        {
            get
            {
                return
                    (m_id == C_OPUS_CODEC) ||
                    (m_id == C_OPUSWB_CODEC);
            }
        }

        /// <summary>
        /// Joins a label with SampleRate so that ids sharing a Name stay distinct, e.g.
        /// C_OPUSWB_CODEC gives "OPUS/16000" and C_OPUS_CODEC gives "OPUS/8000".
        /// </summary>
        public string FullName
        {
            get
            {
                switch (m_id)
                {
                    case C_PCMU_CODEC:
                        return "G.711 µ-Law/" + SampleRate;
                    case C_PCMA_CODEC:
                        return "G.711 A-Law/" + SampleRate;
                    case C_G729_CODEC:
                        return "G.729/" + SampleRate;
                    case C_AMRWB_CODEC:
                        return "AMR/" + SampleRate;
                    default:
                        return m_name + "/" + SampleRate;
                }
            }
        }

        /// <summary>
        /// Every table entry has a case here, so the throwing default is reached only for an id
        /// outside the table.
        /// </summary>
        public int SampleRate
        {
            get
            {
                switch (m_id)
                {
                    case C_SPEEXWB_CODEC:
                    case C_AMRWB_CODEC:
                    case C_OPUSWB_CODEC:
                    case C_PCM_CODEC_16000:
                        return 16000;
                    case C_PCM_CODEC_22050:
                        return 22050;
                    case C_PCM_CODEC_44100:
                        return 44100;
                    case C_PCMU_CODEC:
                    case C_PCMA_CODEC:
                    case C_G729_CODEC:
                    case C_AMR_CODEC:
                    case C_SPEEX_CODEC:
                    case C_OPUS_CODEC:
                    case C_AMBE_CODEC:
                    case C_PCM_CODEC_8000:
                        return 8000;
                    default:
                        throw new Exception("Codec is not supported");
                }
            }
        }

        #endregion


        /// <summary>
        /// Linear search of m_codecs; an id with no entry returns null rather than throwing.
        /// </summary>
        public static AudioCodecInfo GetCodec(byte codecId)
        {
            return Array.Find(m_codecs, item => item.Id == codecId);
        }

        public static AudioCodecInfo PCM8k { get { return Array.Find(m_codecs, item => item.Id == C_PCM_CODEC_8000); } }


        /// <summary>
        /// Returns bytes per frame for fixed-length codecs. frameSizeMs is first truncated to whole
        /// 20 ms units, so PCMU at 60 ms gives 3 * 160 = 480 bytes and at 50 ms gives 2 * 160 =
        /// 320. The OPUS ids return 0 because their frames carry an explicit length instead.
        /// </summary>
        public int GetFrameSize(int frameSizeMs)
        {
            switch (m_id)
            {
                case C_PCMU_CODEC:
                case C_PCMA_CODEC:
                    return (frameSizeMs / 20) * 160;
                case C_G729_CODEC:
                    return (frameSizeMs / 20) * 20;
                case C_AMR_CODEC:
                    return (frameSizeMs / 20) * 20;
                case C_SPEEX_CODEC:
                    return (frameSizeMs / 20) * 20;
                case C_SPEEXWB_CODEC:
                    return (frameSizeMs / 20) * 32;
                case C_AMRWB_CODEC:
                    return (frameSizeMs / 20) * 40;
                case C_OPUS_CODEC:
                case C_OPUSWB_CODEC:
                    return 0;
                case C_AMBE_CODEC:
                    return (frameSizeMs / 20) * 7;
                case C_PCM_CODEC_8000:
                case C_PCM_CODEC_16000:
                case C_PCM_CODEC_22050:
                case C_PCM_CODEC_44100:
                    return GetPcmFrameSize(frameSizeMs);
                default:
                    throw new Exception("Codec is not supported");
            }
        }

        /// <summary>
        /// Assumes two bytes per sample: PCM16k at 60 ms gives 16000 * 2 * 60 / 1000 = 1920 bytes,
        /// and PCM44k at 20 ms gives 1764. Unlike GetFrameSize, it does not round to 20 ms. Called
        /// directly on a non-PCM codec, it still returns the 16-bit size at that codec's rate.
        /// </summary>
        public int GetPcmFrameSize(int frameSizeMs)
        {
            return (SampleRate * 2 * frameSizeMs / 1000);
        }

        public static AudioCodecInfo Ambe { get { return Array.Find(m_codecs, item => item.Id == C_AMBE_CODEC); } }


        public static AudioCodecInfo PCM16k { get { return Array.Find(m_codecs, item => item.Id == C_PCM_CODEC_16000); } }
        public static AudioCodecInfo PCM22k { get { return Array.Find(m_codecs, item => item.Id == C_PCM_CODEC_22050); } }
        public static AudioCodecInfo PCM44k { get { return Array.Find(m_codecs, item => item.Id == C_PCM_CODEC_44100); } }


        /// <summary>
        /// The lookup table behind every static accessor. Names repeat across ids (OPUS, SPEEX,
        /// PCM), so Id is the key, not Name.
        /// </summary>
        private static readonly AudioCodecInfo[] m_codecs = new[]
            {
                new AudioCodecInfo(C_PCMU_CODEC, "PCMU"),
                new AudioCodecInfo(C_PCMA_CODEC, "PCMA"),
                new AudioCodecInfo(C_OPUS_CODEC, "OPUS"),
                new AudioCodecInfo(C_OPUSWB_CODEC, "OPUS"),
                new AudioCodecInfo(C_AMBE_CODEC, "AMBE"),
                new AudioCodecInfo(C_G729_CODEC, "G729"),
                new AudioCodecInfo(C_SPEEX_CODEC, "SPEEX"),
                new AudioCodecInfo(C_SPEEXWB_CODEC, "SPEEX"),
                new AudioCodecInfo(C_AMR_CODEC, "AMR"),
                new AudioCodecInfo(C_AMRWB_CODEC, "AMR-WB"),
                new AudioCodecInfo(C_PCM_CODEC_8000, "PCM"),
                new AudioCodecInfo(C_PCM_CODEC_16000, "PCM"),
                new AudioCodecInfo(C_PCM_CODEC_22050, "PCM"),
                new AudioCodecInfo(C_PCM_CODEC_44100, "PCM"),
            };




        /// <summary>
        /// Picks the highest PCM rate not above sampleRate, falling back to 8 kHz: 48000 gives
        /// PCM44k, 20000 gives PCM16k, and 11025, zero or a negative value give PCM8k.
        /// </summary>
        public static AudioCodecInfo GetBestPcmCodec(int sampleRate)
        {
            if (sampleRate >= 44100)
                return PCM44k;
            if (sampleRate >= 22050)
                return PCM22k;
            if (sampleRate >= 16000)
                return PCM16k;
            return PCM8k;
        }

    }
}
