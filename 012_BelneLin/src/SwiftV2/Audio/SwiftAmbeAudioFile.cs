/*
 * Holds AMBE audio as 7-byte, 20 ms frames and converts between that layout and a packed 49-byte
 * form covering 160 ms. Render packs eight frames: it keeps each frame's first six bytes and folds
 * every seventh byte into one bit of a leading header byte. Parse unpacks a sequence of packed
 * blocks back into 7-byte frames. GetFrames slices the unpacked payload.
 */
using System;

namespace BelneLin.SwiftV2.Audio
{
    public class SwiftAmbeAudioFile : AudioFile
    {
        #region Private Static Constants

        /// <summary>
        /// Sizes: 6 + 1 = 7 bytes per 20 ms frame, 8 * 7 = 56 bytes unpacked per 160 ms, and 8 * 6
        /// + 1 = 49 bytes packed.
        /// </summary>
        private const byte c_ambeFrame20msFullbytes = 6;
        private const byte c_ambeFrame20msLength = c_ambeFrame20msFullbytes + 1;

        private const byte c_ambe160msFramesCount = 8;
        private const byte c_ambeFrame160msLength = c_ambe160msFramesCount * c_ambeFrame20msLength;

        private const byte c_ambeCompressedFrame160msLength = c_ambe160msFramesCount * c_ambeFrame20msFullbytes + 1;

        private static readonly AudioCodecInfo c_codec = AudioCodecInfo.Ambe;
        private static readonly byte[] m_silenceFrame = { 0xF8, 0x01, 0xA9, 0x9F, 0x8C, 0xE0, 0x80 };
        private readonly byte[] m_payload;

        #endregion


        public SwiftAmbeAudioFile(string fileName, byte[] dataBytes) : base(fileName)
        {
            m_payload = dataBytes;
        }


        #region Render and Parse


        /// <summary>
        /// Accepts exactly 56 bytes. Bit i of the header is set when frame i's seventh byte is
        /// nonzero, so any nonzero value comes back from Parse as 1.
        /// </summary>
        public static byte[] Render(byte[] dataBytes)
        {
            if (dataBytes.Length != c_ambeFrame160msLength)
                throw new Exception();

            int ii = 0;
            int oi = 1;
            var resultBytes = new byte[c_ambeCompressedFrame160msLength];
            byte header = 0;

            for (int i = 0; i < c_ambe160msFramesCount; i++)
            {
                for (int j = 0; j < c_ambeFrame20msFullbytes; j++)
                {
                    resultBytes[oi++] = dataBytes[ii++];
                }

                if (dataBytes[ii++] != 0)
                    header |= (byte)(1 << i);
            }
            resultBytes[0] = header;

            return resultBytes;
        }

        public static SwiftAmbeAudioFile Parse(string fileName, byte[] dataBytes)
        {
            // The output size assumes whole 49-byte blocks, e.g. 98 input bytes give 2 * 56 = 112
            // output bytes.
            var resultBytes = new byte[dataBytes.Length / c_ambeCompressedFrame160msLength * c_ambeFrame160msLength];
            int ii = 0;
            int oi = 0;
            while(ii < dataBytes.Length)
            {
                byte header = dataBytes[ii++];
                for (int i = 0; i < c_ambe160msFramesCount; i++)
                {
                    for (int j = 0; j < c_ambeFrame20msFullbytes; j++)
                    {
                        resultBytes[oi++] = dataBytes[ii++];
                    }
                    resultBytes[oi++] = (byte)((header >> i) & 1);
                }
            }

            return new SwiftAmbeAudioFile(fileName, resultBytes);
        }

        #endregion


        public override AudioFile GetFrames(int offset, int frameSizeMs)
        {
            // The AMBE frame size is (frameSizeMs / 20) * 7, so 60 ms copies 21 bytes starting at
            // byte position offset, shortened at the end of the payload.
            int frameSize = c_codec.GetFrameSize(frameSizeMs);
            if (offset + frameSize > m_payload.Length)
                frameSize = m_payload.Length - offset;

            var frameBytes = new byte[frameSize];
            Array.Copy(m_payload, offset, frameBytes, 0, frameSize);
            return new SwiftAmbeAudioFile(Filename, frameBytes);
        }


        public override byte[] Payload { get { return m_payload; } }

        public override string GetExtention()
        {
            return ".ambe";
        }

        public override AudioCodecInfo GetAudioCodecInfo()
        {
            return c_codec;
        }

        public override byte[] GetBytes()
        {
            return m_payload;
        }
    }
}
