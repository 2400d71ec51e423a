using System;

namespace GALVETIX.Audio
{
    /// <summary>
    /// PCM handed out by a player: one buffer (Data), or a left and a right one (stereo), with the
    /// RTP-like sequence number and timestamp of the frame.
    /// </summary>
    public class AudioDataEventArgs : EventArgs
    {
        public AudioDataEventArgs(AudioCodecInfo codec, byte[] data, ushort seqNumber, uint timestamp)
        {
            Codec = codec;
            Data = data;
            SeqNumber = seqNumber;
            Timestamp = timestamp;
        }

        public AudioDataEventArgs(AudioCodecInfo codec, byte[] dataLeft, byte[] dataRight, ushort seqNumber, uint timestamp)
            : this(codec, null, seqNumber, timestamp)
        {
            DataLeft = dataLeft;
            DataRight = dataRight;
        }

        public AudioCodecInfo Codec { get; }
        public byte[] Data { get; }
        public byte[] DataLeft { get; }
        public byte[] DataRight { get; }
        public ushort SeqNumber { get; }
        public uint Timestamp { get; }
    }

    /// <summary>Asked before a player starts: a handler may hold the start back (AllowStart = false) or call it off (Cancel).</summary>
    public class AudioStartEventArgs : EventArgs
    {
        public bool AllowStart { get; set; } = true;
        public bool Cancel { get; set; }
    }
}
