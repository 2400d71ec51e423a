using System;
using Concentus;
using Concentus.Enums;
using NAudio.Codecs;

namespace GALVETIX.Audio.Codecs
{
    /// <summary>16-bit PCM: the data is already PCM.</summary>
    internal class AudioDecoderPcm : AudioDecoder
    {
        public AudioDecoderPcm(AudioCodecInfo codec) : base(codec) { }
        public override byte[] Decode(byte[] data) => (byte[])data.Clone();
    }

    internal class AudioEncoderPcm : AudioEncoder
    {
        public AudioEncoderPcm(AudioCodecInfo codec) : base(codec) { }
        public override byte[] Encode(byte[] data) => (byte[])data.Clone();
    }

    /// <summary>G.711 A-law (PCMA) or µ-law (PCMU): one byte a sample.</summary>
    internal class AudioDecoderG711 : AudioDecoder
    {
        public AudioDecoderG711(AudioCodecInfo codec) : base(codec) { }

        public override byte[] Decode(byte[] data)
        {
            var pcm = new short[data.Length];
            bool alaw = Codec.Id == AudioCodecInfo.C_PCMA_CODEC;
            for (int i = 0; i < data.Length; i++)
                pcm[i] = alaw ? ALawDecoder.ALawToLinearSample(data[i]) : MuLawDecoder.MuLawToLinearSample(data[i]);
            var res = new byte[pcm.Length * 2];
            Buffer.BlockCopy(pcm, 0, res, 0, res.Length);
            return res;
        }
    }

    internal class AudioEncoderG711 : AudioEncoder
    {
        public AudioEncoderG711(AudioCodecInfo codec) : base(codec) { }

        public override byte[] Encode(byte[] data)
        {
            var res = new byte[data.Length / 2];
            bool alaw = Codec.Id == AudioCodecInfo.C_PCMA_CODEC;
            for (int i = 0; i < res.Length; i++)
            {
                short s = BitConverter.ToInt16(data, i * 2);
                res[i] = alaw ? ALawEncoder.LinearToALawSample(s) : MuLawEncoder.LinearToMuLawSample(s);
            }
            return res;
        }
    }

    /// <summary>Opus (Concentus), mono, at the codec's rate (8 kHz Opus, 16 kHz OpusWb).</summary>
    internal class AudioDecoderOpus : AudioDecoder
    {
        private IOpusDecoder m_decoder;

        public AudioDecoderOpus(AudioCodecInfo codec) : base(codec)
        {
            m_decoder = OpusCodecFactory.CreateDecoder(codec.SampleRate, 1);
        }

        public override byte[] Decode(byte[] data)
        {
            // Room for the longest packet, 120 ms.
            var pcm = new short[Codec.SampleRate * 120 / 1000];
            int samples = m_decoder.Decode(data, pcm, pcm.Length, false);
            var res = new byte[Math.Max(0, samples) * 2];
            Buffer.BlockCopy(pcm, 0, res, 0, res.Length);
            return res;
        }
    }

    internal class AudioEncoderOpus : AudioEncoder
    {
        private static readonly int[] m_frameMs10 = { 25, 50, 100, 200, 400, 600 };
        private IOpusEncoder m_encoder;

        public AudioEncoderOpus(AudioCodecInfo codec) : base(codec)
        {
            m_encoder = OpusCodecFactory.CreateEncoder(codec.SampleRate, 1, OpusApplication.OPUS_APPLICATION_VOIP);
        }

        /// <summary>
        /// One packet of the PCM given; a length that is no Opus frame duration (2.5 to 60 ms) is
        /// padded with silence to the next one.
        /// </summary>
        public override byte[] Encode(byte[] data)
        {
            int samples = data.Length / 2;
            int frame = 0;
            foreach (int ms10 in m_frameMs10)
            {
                frame = Codec.SampleRate * ms10 / 10000;
                if (frame >= samples)
                    break;
            }
            if (samples > frame)
                throw new ArgumentException("Opus frames are at most 60 ms");
            var pcm = new short[frame];
            Buffer.BlockCopy(data, 0, pcm, 0, samples * 2);
            var packet = new byte[1275];
            int len = m_encoder.Encode(pcm, frame, packet, packet.Length);
            var res = new byte[Math.Max(0, len)];
            Buffer.BlockCopy(packet, 0, res, 0, res.Length);
            return res;
        }
    }
}
