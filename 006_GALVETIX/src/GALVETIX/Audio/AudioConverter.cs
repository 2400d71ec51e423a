using System;

namespace GALVETIX.Audio
{
    /// <summary>
    /// Resamples 16-bit PCM by linear interpolation. Each call stands alone (callers share one
    /// converter between channels and rates), and n input samples give n * dst / src out.
    /// </summary>
    public class AudioConverter : IDisposable
    {
        public byte[] Resample(int srcSampleRate, int dstSampleRate, int channels, byte[] data)
        {
            if (data == null || srcSampleRate == dstSampleRate)
                return data;
            int srcFrames = data.Length / 2 / channels;
            int dstFrames = (int)((long)srcFrames * dstSampleRate / srcSampleRate);
            var src = new short[srcFrames * channels];
            Buffer.BlockCopy(data, 0, src, 0, src.Length * 2);
            var dst = new short[dstFrames * channels];
            for (int i = 0; i < dstFrames; i++)
            {
                double x = (double)i * srcSampleRate / dstSampleRate;
                int j = (int)x;
                double f = x - j;
                int k = Math.Min(j + 1, srcFrames - 1);
                for (int c = 0; c < channels; c++)
                    dst[i * channels + c] = (short)Math.Round(src[j * channels + c] * (1 - f) + src[k * channels + c] * f);
            }
            var res = new byte[dst.Length * 2];
            Buffer.BlockCopy(dst, 0, res, 0, res.Length);
            return res;
        }

        public void Dispose()
        {
        }
    }
}
