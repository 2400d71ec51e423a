// Stands in for GroovyCodecs.G729 (G729Encoder, G729Decoder): hands each 10 ms frame on to
// Debian's libbcg729 (ITU G.729 Annex A) through P/Invoke. PCM is 16-bit mono 8 kHz.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace GroovyCodecs.G729
{
    internal static class Bcg729
    {
        const string Lib = "libbcg729.so.0";
        [DllImport(Lib)] public static extern IntPtr initBcg729EncoderChannel(byte enableVAD);
        [DllImport(Lib)] public static extern void closeBcg729EncoderChannel(IntPtr ctx);
        [DllImport(Lib)] public static extern void bcg729Encoder(IntPtr ctx, short[] inputFrame, byte[] bitStream, out byte bitStreamLength);
        [DllImport(Lib)] public static extern IntPtr initBcg729DecoderChannel();
        [DllImport(Lib)] public static extern void closeBcg729DecoderChannel(IntPtr ctx);
        [DllImport(Lib)] public static extern void bcg729Decoder(IntPtr ctx, byte[] bitStream, byte bitStreamLength, byte frameErasureFlag, byte sidFrameFlag, byte rfc3389PayloadFlag, short[] signal);
    }

    /// <summary>Encodes 16-bit PCM (80 samples a frame) into 10-byte G.729 frames; a partial frame waits for the next call.</summary>
    public class G729Encoder
    {
        IntPtr m_ctx = Bcg729.initBcg729EncoderChannel(0);
        byte[] m_rest = new byte[0];

        ~G729Encoder() { if (m_ctx != IntPtr.Zero) Bcg729.closeBcg729EncoderChannel(m_ctx); }

        public byte[] Process(byte[] pcm)
        {
            var data = new byte[m_rest.Length + pcm.Length];
            Buffer.BlockCopy(m_rest, 0, data, 0, m_rest.Length);
            Buffer.BlockCopy(pcm, 0, data, m_rest.Length, pcm.Length);
            var frames = data.Length / 160;
            var res = new MemoryStream(frames * 10);
            var frame = new short[80];
            var bits = new byte[10];
            for (int i = 0; i < frames; i++)
            {
                Buffer.BlockCopy(data, i * 160, frame, 0, 160);
                Bcg729.bcg729Encoder(m_ctx, frame, bits, out byte len);
                res.Write(bits, 0, len);
            }
            m_rest = new byte[data.Length - frames * 160];
            Buffer.BlockCopy(data, frames * 160, m_rest, 0, m_rest.Length);
            return res.ToArray();
        }

        /// <summary>Drops a waiting partial frame.</summary>
        public void Flush() { m_rest = new byte[0]; }
    }

    /// <summary>Decodes 10-byte G.729 frames (2-byte SID frames too) into 16-bit PCM.</summary>
    public class G729Decoder
    {
        IntPtr m_ctx = Bcg729.initBcg729DecoderChannel();

        ~G729Decoder() { if (m_ctx != IntPtr.Zero) Bcg729.closeBcg729DecoderChannel(m_ctx); }

        public byte[] Process(byte[] data)
        {
            var res = new MemoryStream();
            var signal = new short[80];
            var pcm = new byte[160];
            for (int pos = 0; pos < data.Length;)
            {
                int len = Math.Min(data.Length - pos >= 10 ? 10 : 2, data.Length - pos);
                var bits = new byte[10];
                Buffer.BlockCopy(data, pos, bits, 0, len);
                Bcg729.bcg729Decoder(m_ctx, bits, (byte)len, 0, (byte)(len < 10 ? 1 : 0), 0, signal);
                Buffer.BlockCopy(signal, 0, pcm, 0, 160);
                res.Write(pcm, 0, 160);
                pos += len;
            }
            return res.ToArray();
        }
    }
}
