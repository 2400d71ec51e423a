using System;

namespace GALVETIX.Tests
{
    /// <summary>Made test sounds and a measure of how alike two sounds are.</summary>
    public static class Sound
    {
        /// <summary>16-bit mono PCM: two tones (300 and 700 Hz) rising and falling like a syllable every 200 ms.</summary>
        public static byte[] Voice(int ms, int rate = 8000, double amp = 8000)
        {
            var s = new short[rate * ms / 1000];
            for (int i = 0; i < s.Length; i++)
            {
                double t = (double)i / rate;
                double env = 0.6 + 0.4 * Math.Sin(2 * Math.PI * 5 * t);
                s[i] = (short)(amp * env * (0.6 * Math.Sin(2 * Math.PI * 300 * t) + 0.4 * Math.Sin(2 * Math.PI * 700 * t)));
            }
            return Bytes(s);
        }

        public static byte[] Bytes(short[] s)
        {
            var b = new byte[s.Length * 2];
            Buffer.BlockCopy(s, 0, b, 0, b.Length);
            return b;
        }

        public static short[] Samples(byte[] b)
        {
            var s = new short[b.Length / 2];
            Buffer.BlockCopy(b, 0, s, 0, s.Length * 2);
            return s;
        }

        public static double Rms(byte[] b, int from = 0, int count = -1)
        {
            var s = Samples(b);
            if (count < 0) count = s.Length - from;
            double sum = 0;
            for (int i = from; i < from + count; i++) sum += (double)s[i] * s[i];
            return Math.Sqrt(sum / Math.Max(1, count));
        }

        /// <summary>Best normalized correlation of b against a over a codec delay of 0..maxLag samples.</summary>
        public static double Likeness(byte[] a, byte[] b, int maxLag = 200)
        {
            var x = Samples(a); var y = Samples(b);
            double best = 0;
            for (int lag = 0; lag <= maxLag; lag++)
            {
                double xy = 0, xx = 0, yy = 0;
                for (int i = 0; i + lag < y.Length && i < x.Length; i++)
                {
                    xy += (double)x[i] * y[i + lag]; xx += (double)x[i] * x[i]; yy += (double)y[i + lag] * y[i + lag];
                }
                best = Math.Max(best, xy / Math.Sqrt(xx * yy + 1));
            }
            return best;
        }
    }
}
