using System;
using System.IO;
using GALVETIX.Audio;
using NAudio.Codecs;
using NAudio.Wave;

namespace GALVETIX.IO
{
    /// <summary>
    /// Reads a WAV stream (8- or 16-bit PCM, A-law, µ-law; any rate and channel count) as 16-bit
    /// PCM per channel. Close closes the stream.
    /// </summary>
    public class AudioReader : IDisposable
    {
        private Stream m_stream;
        private WaveFileReader m_reader;
        private AudioConverter m_resampler = new AudioConverter();

        public AudioReader(Stream stream)
        {
            m_stream = stream;
            m_reader = new WaveFileReader(stream);
            var enc = m_reader.WaveFormat.Encoding;
            if (!(enc == WaveFormatEncoding.ALaw || enc == WaveFormatEncoding.MuLaw ||
                  (enc == WaveFormatEncoding.Pcm || enc == WaveFormatEncoding.Extensible) && (m_reader.WaveFormat.BitsPerSample == 8 || m_reader.WaveFormat.BitsPerSample == 16)))
                throw new NotSupportedException("WAV format " + m_reader.WaveFormat + " is not supported");
        }

        public int ChannelCount => m_reader.WaveFormat.Channels;

        public TimeSpan Duration => m_reader.TotalTime;

        /// <summary>The PCM codec that keeps the most of the file's sample rate.</summary>
        public AudioCodecInfo GetBestPcmCodec()
        {
            return AudioCodecInfo.GetBestPcmCodec(m_reader.WaveFormat.SampleRate);
        }

        /// <summary>
        /// Reads seconds of audio from second beginSecond on, each channel as 16-bit PCM at the
        /// codec's rate; empty past the end.
        /// </summary>
        public byte[][] ReadAllChannels(AudioCodecInfo codec, int beginSecond, int seconds)
        {
            var fmt = m_reader.WaveFormat;
            long pos = (long)beginSecond * fmt.SampleRate * fmt.BlockAlign;
            if (pos >= m_reader.Length)
                return new byte[0][];
            m_reader.Position = pos;
            var buf = new byte[(int)Math.Min((long)seconds * fmt.SampleRate * fmt.BlockAlign, m_reader.Length - pos)];
            int read = 0, n;
            while (read < buf.Length && (n = m_reader.Read(buf, read, buf.Length - read)) > 0)
                read += n;
            int bytes = fmt.BitsPerSample / 8;
            int frames = read / fmt.BlockAlign;
            var result = new byte[fmt.Channels][];
            for (int c = 0; c < fmt.Channels; c++)
            {
                var pcm = new byte[frames * 2];
                for (int i = 0; i < frames; i++)
                {
                    int p = i * fmt.BlockAlign + c * bytes;
                    short s;
                    if (fmt.Encoding == WaveFormatEncoding.ALaw)
                        s = ALawDecoder.ALawToLinearSample(buf[p]);
                    else if (fmt.Encoding == WaveFormatEncoding.MuLaw)
                        s = MuLawDecoder.MuLawToLinearSample(buf[p]);
                    else if (bytes == 1)
                        s = (short)((buf[p] - 128) << 8);
                    else
                        s = BitConverter.ToInt16(buf, p);
                    pcm[i * 2] = (byte)s;
                    pcm[i * 2 + 1] = (byte)(s >> 8);
                }
                result[c] = m_resampler.Resample(fmt.SampleRate, codec.SampleRate, 1, pcm);
            }
            return result;
        }

        public void Close()
        {
            m_reader?.Dispose();
            m_reader = null;
            m_stream?.Close();
            m_stream = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
