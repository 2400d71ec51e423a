using System;

namespace GALVETIX.Audio.Filters
{
    /// <summary>
    /// Tells speech from silence in 16-bit mono PCM chunks by their energy: a chunk is voice when
    /// its RMS stands clearly above both a fixed floor and the background level, which follows the
    /// quietest chunks seen (at once down, up by 5% a second).
    /// </summary>
    public class AudioVoiceDetector : IDisposable
    {
        private const double C_MIN_RMS = 200;      // about -44 dBFS
        private const double C_VOICE_RATIO = 3;    // about 10 dB above the background
        private readonly int m_sampleRate;
        private double m_noise = C_MIN_RMS;

        public AudioVoiceDetector(int sampleRate)
        {
            m_sampleRate = sampleRate;
        }

        public bool Detect(byte[] data)
        {
            if (data == null || data.Length < 2)
                return false;
            double sum = 0;
            int n = data.Length / 2;
            for (int i = 0; i < n; i++)
            {
                double s = BitConverter.ToInt16(data, i * 2);
                sum += s * s;
            }
            double rms = Math.Sqrt(sum / n);
            bool voice = rms > C_MIN_RMS && rms > m_noise * C_VOICE_RATIO;
            m_noise = rms < m_noise ? Math.Max(rms, C_MIN_RMS / 4) : Math.Min(rms, m_noise * (1 + 0.05 * n / m_sampleRate));
            return voice;
        }

        public void Dispose()
        {
        }
    }
}
