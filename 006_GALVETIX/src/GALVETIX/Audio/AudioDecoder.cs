using System;

namespace GALVETIX.Audio
{
    /// <summary>
    /// Turns one codec's data into 16-bit mono PCM at the codec's sample rate. An instance keeps its
    /// codec state from call to call; Release ends it.
    /// </summary>
    public abstract class AudioDecoder : IDisposable
    {
        protected AudioDecoder(AudioCodecInfo codec)
        {
            Codec = codec;
        }

        public AudioCodecInfo Codec { get; }

        public abstract byte[] Decode(byte[] data);

        public virtual void Release()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// Turns 16-bit mono PCM at the codec's sample rate into the codec's data.
    /// </summary>
    public abstract class AudioEncoder : IDisposable
    {
        protected AudioEncoder(AudioCodecInfo codec)
        {
            Codec = codec;
        }

        public AudioCodecInfo Codec { get; }

        public abstract byte[] Encode(byte[] data);

        public virtual void Release()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
        }
    }
}
