using System;

namespace GALVETIX.Audio
{
    public static class AudioMixer
    {
        /// <summary>Adds 16-bit PCM source into target in place, clipped to the sample range, over the shorter of the two.</summary>
        public static void MixAudio(byte[] target, byte[] source)
        {
            if (target == null || source == null)
                return;
            int len = Math.Min(target.Length, source.Length) / 2 * 2;
            for (int i = 0; i < len; i += 2)
            {
                int s = BitConverter.ToInt16(target, i) + BitConverter.ToInt16(source, i);
                s = Math.Max(short.MinValue, Math.Min(short.MaxValue, s));
                target[i] = (byte)s;
                target[i + 1] = (byte)(s >> 8);
            }
        }
    }
}
