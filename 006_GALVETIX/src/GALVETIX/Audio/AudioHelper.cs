using System;

namespace GALVETIX.Audio
{
    public static class AudioHelper
    {
        /// <summary>
        /// Scales the samples in place by volume percent (100 keeps them, 50 halves, 200 doubles),
        /// clipped to the sample range. Codecs whose data can't be rewritten in place (G.729, Opus,
        /// AMBE) are left as they are.
        /// </summary>
        public static void ChangeVolume(AudioCodecInfo codec, byte[] data, short volume)
        {
            if (data == null || !(codec.IsPcm || codec.Id == AudioCodecInfo.C_PCMA_CODEC || codec.Id == AudioCodecInfo.C_PCMU_CODEC))
                return;
            byte[] pcm = codec.GetDecoder().Decode(data);
            for (int i = 0; i + 1 < pcm.Length; i += 2)
            {
                int s = BitConverter.ToInt16(pcm, i) * volume / 100;
                s = Math.Max(short.MinValue, Math.Min(short.MaxValue, s));
                pcm[i] = (byte)s;
                pcm[i + 1] = (byte)(s >> 8);
            }
            byte[] res = codec.GetEncoder().Encode(pcm);
            Buffer.BlockCopy(res, 0, data, 0, Math.Min(res.Length, data.Length));
        }
    }
}
