using System;

namespace GALVETIX.Audio.AudioSes
{
    /// <summary>
    /// AMBE through the codec assembly that AudioSesManager loads: 7-byte frames for 20 ms of 8 kHz
    /// PCM (320 bytes). Without that assembly AMBE is not supported.
    /// </summary>
    internal class AudioDecoderAmbe : AudioDecoder
    {
        private object m_decoder;

        public AudioDecoderAmbe(AudioCodecInfo codec) : base(codec)
        {
            m_decoder = AudioSesAmbe.Create(() => AudioSesManager.AmbeDecoder_Create(0));
        }

        public override byte[] Decode(byte[] data)
        {
            var res = new byte[data.Length / 7 * 320];
            var frame = new byte[7];
            var pcm = new byte[320];
            for (int i = 0; i < data.Length / 7; i++)
            {
                Buffer.BlockCopy(data, i * 7, frame, 0, 7);
                AudioSesManager.AmbeDecoder_Decode(m_decoder, frame, pcm);
                Buffer.BlockCopy(pcm, 0, res, i * 320, 320);
            }
            return res;
        }

        public override void Dispose()
        {
            if (m_decoder != null)
                AudioSesManager.AmbeDecoder_Delete(m_decoder);
            m_decoder = null;
        }
    }

    internal class AudioEncoderAmbe : AudioEncoder
    {
        private object m_encoder;

        public AudioEncoderAmbe(AudioCodecInfo codec) : base(codec)
        {
            m_encoder = AudioSesAmbe.Create(() => AudioSesManager.AmbeEncoder_Create(0));
        }

        public override byte[] Encode(byte[] data)
        {
            var res = new byte[data.Length / 320 * 7];
            var pcm = new byte[320];
            var frame = new byte[7];
            for (int i = 0; i < data.Length / 320; i++)
            {
                Buffer.BlockCopy(data, i * 320, pcm, 0, 320);
                AudioSesManager.AmbeEncoder_Encode(m_encoder, pcm, frame);
                Buffer.BlockCopy(frame, 0, res, i * 7, 7);
            }
            return res;
        }

        public override void Dispose()
        {
            if (m_encoder != null)
                AudioSesManager.AmbeEncoder_Delete(m_encoder);
            m_encoder = null;
        }
    }

    internal static class AudioSesAmbe
    {
        private static bool m_initialized;

        /// <summary>Loads the codec assembly once; throws NotSupportedException when it is absent.</summary>
        public static object Create(Func<object> create)
        {
            lock (typeof(AudioSesAmbe))
            {
                if (!m_initialized)
                {
                    AudioSesManager.Initialize();
                    m_initialized = true;
                }
            }
            if (!AudioSesManager.IsAvailable)
                throw new NotSupportedException("The AMBE codec is not available");
            return create();
        }
    }
}
