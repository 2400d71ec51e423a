/*
 * Wraps a byte payload as PCM whose codec is always reported as PCM8k, whatever codec Create was
 * given. Payload and GetBytes return the same array, not a copy.
 */
using System;

namespace BelneLin.SwiftV2.Audio
{
    public class Pcm8K16AudioFile : AudioFile
    {
        #region Private Static Constants

        private static readonly AudioCodecInfo c_codec = AudioCodecInfo.PCM8k;
        private readonly byte[] m_payloadBytes;

        #endregion


        #region Ctor
        public Pcm8K16AudioFile(string fileName, byte[] payloadBytes) : base(fileName)
        {
            m_payloadBytes = payloadBytes;
        }
        #endregion


        #region Public Members

        public override byte[] Payload { get { return m_payloadBytes; } }

        /// <summary>
        /// offset is a byte position. A frameSizeMs of 20 gives 8000 * 2 * 20 / 1000 = 320 bytes,
        /// and the last slice is shortened to whatever remains.
        /// </summary>
        public override AudioFile GetFrames(int offset, int frameSizeMs)
        {
            int frameSize = c_codec.GetFrameSize(frameSizeMs);
            if (offset + frameSize > m_payloadBytes.Length)
                frameSize = m_payloadBytes.Length - offset;

            var frameBytes = new byte[frameSize];
            Array.Copy(m_payloadBytes, offset, frameBytes, 0, frameSize);

            return new Pcm8K16AudioFile(Filename, frameBytes);
        }

        public override string GetExtention()
        {
            return ".pcm";
        }

        public override AudioCodecInfo GetAudioCodecInfo()
        {
            return c_codec;
        }

        public override byte[] GetBytes()
        {
            return m_payloadBytes;
        }

        #endregion

    }
}
