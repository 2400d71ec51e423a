using System;
using System.Linq;
using GALVETIX.Audio.AudioSes;
using GALVETIX.Audio.Codecs;
using GALVETIX.Audio.G729;

namespace GALVETIX.Audio
{
    /// <summary>
    /// An audio codec: its id (the RTP payload type, or 121..124 for 16-bit PCM), sample rate, frame
    /// sizes, and its encoder and decoder. One instance per codec, so instances compare by reference.
    /// </summary>
    public class AudioCodecInfo
    {
        public const byte C_PCMU_CODEC = 0;
        public const byte C_PCMA_CODEC = 8;
        public const byte C_OPUS_CODEC = 115;
        public const byte C_OPUSWB_CODEC = 116;
        public const byte C_AMBE_CODEC = 120;
        public const byte C_G729_CODEC = 18;
        public const byte C_PCM_CODEC_8000 = 121;
        public const byte C_PCM_CODEC_16000 = 122;
        public const byte C_PCM_CODEC_22050 = 123;
        public const byte C_PCM_CODEC_44100 = 124;

        private static readonly AudioCodecInfo[] m_codecs =
        {
            new AudioCodecInfo(C_PCMU_CODEC, "PCMU", 8000, 8000),
            new AudioCodecInfo(C_PCMA_CODEC, "PCMA", 8000, 8000),
            new AudioCodecInfo(C_G729_CODEC, "G729", 8000, 1000),
            new AudioCodecInfo(C_OPUS_CODEC, "OPUS", 8000, 0),
            new AudioCodecInfo(C_OPUSWB_CODEC, "OPUS", 16000, 0),
            new AudioCodecInfo(C_AMBE_CODEC, "AMBE", 8000, 350),
            new AudioCodecInfo(C_PCM_CODEC_8000, "PCM", 8000, 16000),
            new AudioCodecInfo(C_PCM_CODEC_16000, "PCM", 16000, 32000),
            new AudioCodecInfo(C_PCM_CODEC_22050, "PCM", 22050, 44100),
            new AudioCodecInfo(C_PCM_CODEC_44100, "PCM", 44100, 88200),
        };

        private readonly int m_bytesPerSecond;

        private AudioCodecInfo(byte id, string name, int sampleRate, int bytesPerSecond)
        {
            Id = id;
            Name = name;
            SampleRate = sampleRate;
            m_bytesPerSecond = bytesPerSecond;
        }

        public byte Id { get; }
        public string Name { get; }
        public int SampleRate { get; }
        /// <summary>The clock of timestamps and Ogg granule positions: 48 kHz for Opus, else the sample rate.</summary>
        public int SampleRateLogical => IsOpus ? 48000 : SampleRate;
        public bool IsOpus => Id == C_OPUS_CODEC || Id == C_OPUSWB_CODEC;
        public bool IsPcm => Id >= C_PCM_CODEC_8000 && Id <= C_PCM_CODEC_44100;
        public bool IsVariableLength => IsOpus;

        public string FullName
        {
            get
            {
                switch (Id)
                {
                    case C_PCMU_CODEC: return "G.711 µ-Law/" + SampleRate;
                    case C_PCMA_CODEC: return "G.711 A-Law/" + SampleRate;
                    case C_G729_CODEC: return "G.729/" + SampleRate;
                    default: return Name + "/" + SampleRate;
                }
            }
        }

        public override string ToString() => FullName;

        /// <summary>Same data format: the same codec, or Opus at either rate (one bitstream).</summary>
        public bool IsCompatible(AudioCodecInfo codec)
        {
            return codec != null && (codec.Id == Id || (codec.IsOpus && IsOpus));
        }

        /// <summary>Bytes of one frame of AudioConfig.FrameSizeMs.</summary>
        public int GetFrameSize() => GetFrameSize(AudioConfig.FrameSizeMs);

        /// <summary>Bytes of frameSizeMs of audio, in whole 20 ms frames for the frame codecs; 0 for Opus.</summary>
        public int GetFrameSize(int frameSizeMs)
        {
            switch (Id)
            {
                case C_G729_CODEC: return (frameSizeMs / 20) * 20;
                case C_AMBE_CODEC: return (frameSizeMs / 20) * 7;
                case C_OPUS_CODEC:
                case C_OPUSWB_CODEC: return 0;
                case C_PCMU_CODEC:
                case C_PCMA_CODEC: return (frameSizeMs / 20) * 160;
                default: return GetPcmFrameSize(frameSizeMs);
            }
        }

        /// <summary>Bytes of frameSizeMs of 16-bit mono PCM at this codec's rate.</summary>
        public int GetPcmFrameSize(int frameSizeMs)
        {
            return SampleRate * 2 * frameSizeMs / 1000;
        }

        /// <summary>Play time of a byte count (zero for Opus, whose packets vary).</summary>
        public TimeSpan GetFrameTime(int length)
        {
            if (m_bytesPerSecond == 0)
                return TimeSpan.Zero;
            return TimeSpan.FromTicks(length * TimeSpan.TicksPerSecond / m_bytesPerSecond);
        }

        /// <summary>Play time of data; an Opus packet tells its own length.</summary>
        public TimeSpan GetFrameTime(byte[] data)
        {
            if (data == null || data.Length == 0)
                return TimeSpan.Zero;
            if (IsOpus)
                return TimeSpan.FromTicks(Math.Max(0, Concentus.Structs.OpusPacketInfo.GetNumSamples(data, 48000)) * TimeSpan.TicksPerSecond / 48000);
            return GetFrameTime(data.Length);
        }

        /// <summary>Timestamp units (RTP clock) of frameTimeMs.</summary>
        public uint GetTimestamp(int frameTimeMs)
        {
            return (uint)((long)frameTimeMs * SampleRateLogical / 1000);
        }

        public AudioDecoder GetDecoder()
        {
            switch (Id)
            {
                case C_PCMU_CODEC:
                case C_PCMA_CODEC: return new AudioDecoderG711(this);
                case C_G729_CODEC: return new AudioDecoderG729(this);
                case C_OPUS_CODEC:
                case C_OPUSWB_CODEC: return new AudioDecoderOpus(this);
                case C_AMBE_CODEC: return new AudioDecoderAmbe(this);
                default: return new AudioDecoderPcm(this);
            }
        }

        public AudioEncoder GetEncoder()
        {
            switch (Id)
            {
                case C_PCMU_CODEC:
                case C_PCMA_CODEC: return new AudioEncoderG711(this);
                case C_G729_CODEC: return new AudioEncoderG729(this);
                case C_OPUS_CODEC:
                case C_OPUSWB_CODEC: return new AudioEncoderOpus(this);
                case C_AMBE_CODEC: return new AudioEncoderAmbe(this);
                default: return new AudioEncoderPcm(this);
            }
        }

        /// <summary>The codec of an id, or null for an unknown one.</summary>
        public static AudioCodecInfo GetCodec(byte codecId)
        {
            return Array.Find(m_codecs, c => c.Id == codecId);
        }

        public static AudioCodecInfo PCMU => GetCodec(C_PCMU_CODEC);
        public static AudioCodecInfo PCMA => GetCodec(C_PCMA_CODEC);
        public static AudioCodecInfo G729 => GetCodec(C_G729_CODEC);
        public static AudioCodecInfo Opus => GetCodec(C_OPUS_CODEC);
        public static AudioCodecInfo OpusWb => GetCodec(C_OPUSWB_CODEC);
        public static AudioCodecInfo Ambe => GetCodec(C_AMBE_CODEC);
        public static AudioCodecInfo PCM8k => GetCodec(C_PCM_CODEC_8000);
        public static AudioCodecInfo PCM16k => GetCodec(C_PCM_CODEC_16000);
        public static AudioCodecInfo PCM22k => GetCodec(C_PCM_CODEC_22050);
        public static AudioCodecInfo PCM44k => GetCodec(C_PCM_CODEC_44100);

        /// <summary>Codec of clips held in memory.</summary>
        public static AudioCodecInfo StoreMemory => PCMA;
        /// <summary>Codec recordings are stored in where the file format takes it.</summary>
        public static AudioCodecInfo StoreFile => PCMA;
        /// <summary>Codec of the voice sent to the server; the client sets it from the server's configuration.</summary>
        public static AudioCodecInfo Network { get; set; } = PCMA;

        /// <summary>Codecs a WAV file can hold.</summary>
        public static AudioCodecInfo[] StoreCodecs => new[] { PCMU, PCMA, PCM8k, PCM16k, PCM22k, PCM44k };
        /// <summary>Every codec the system carries.</summary>
        public static AudioCodecInfo[] InnerCodecs => m_codecs.ToArray();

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

        public static AudioCodecInfo GetBestOpusCodec(int sampleRate)
        {
            return sampleRate >= 16000 ? OpusWb : Opus;
        }
    }
}
