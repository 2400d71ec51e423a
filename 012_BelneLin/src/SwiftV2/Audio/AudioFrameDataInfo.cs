/*
 * Holds one channel's encoded bytes within a frame, together with the channel and the codec used
 * to size them.
 */
namespace BelneLin.SwiftV2.Audio
{
    public class AudioFrameDataInfo
    {
        public AudioFrameDataInfo(AudioChannelInfo channel, AudioCodecInfo codec, byte[] data)
        {
            Channel = channel;
            Codec = codec;
            Data = data;
        }

        public AudioChannelInfo Channel { get; }
        public AudioCodecInfo Codec { get; }

        public byte[] Data { get; }

    }
}
