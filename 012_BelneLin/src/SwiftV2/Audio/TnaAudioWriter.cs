using System;
using System.Collections.Generic;
using System.IO;
using GALVETIX.Time;

namespace BelneLin.SwiftV2.Audio
{
    /// <summary>
    /// Writes a .tna container of one session with one channel holding the given audio, cut into
    /// frames of the session's frame size, in the layout TnaAudioReader reads.
    /// </summary>
    public static class TnaAudioWriter
    {
        private const ushort C_FRAME_SIZE_MS = 20;

        public static byte[] Create(AudioCodecInfo codec, DateTimeEx? callStarted, byte[] payload,
            List<SessionParameter> sessionParams, List<ChannelParameter> channelParams)
        {
            using (var stream = new MemoryStream())
            {
                var session = new AudioSessionInfo { StartTime = callStarted ?? DateTimeEx.MinValue, FrameSizeMs = C_FRAME_SIZE_MS };
                session.Parameters.AddRange(sessionParams);
                session.WriteSessionHeader(stream);

                // A variable-length codec has no fixed frame size: its payload is one frame.
                int frameSize = codec.GetFrameSize(session.FrameSizeMs);
                if (frameSize <= 0)
                    frameSize = Math.Max(payload.Length, 1);
                int frameCount = (payload.Length + frameSize - 1) / frameSize;
                TimeSpan duration = TimeSpan.FromMilliseconds(frameCount * session.FrameSizeMs);

                var channel = new AudioChannelInfo(session, 1, codec) { Duration = duration };
                channel.Parameters.AddRange(channelParams);
                channel.WriteChannelInfo(stream);

                var block = new AudioBlockInfo();
                block.WriteDataHeader(stream);
                for (int i = 0; i < frameCount; i++)
                {
                    var data = new byte[Math.Min(frameSize, payload.Length - i * frameSize)];
                    Array.Copy(payload, i * frameSize, data, 0, data.Length);
                    var frame = new AudioFrameInfo(session, TimeSpan.FromMilliseconds(i * session.FrameSizeMs), TimeSpan.FromMilliseconds(session.FrameSizeMs));
                    frame.Data.Add(new AudioFrameDataInfo(channel, codec, data));
                    frame.WriteFrame(stream);
                }
                block.Duration = duration;
                block.UpdateDataHeader(stream);

                session.Duration = duration;
                session.UpdateSessionHeader(stream);
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// Reads a RIFF/WAVE file; 16-bit mono PCM at 8 kHz is the one format taken.
    /// </summary>
    public static class WavAudio
    {
        public static AudioFile ParseWav(string fileName, byte[] payload)
        {
            var reader = new BinaryReader(new MemoryStream(payload));
            if (payload.Length < 12 || reader.ReadUInt32() != 0x46464952 || reader.ReadUInt32() == 0 || reader.ReadUInt32() != 0x45564157)
                throw new FormatException("Not a RIFF/WAVE file: " + fileName);

            ushort format = 0, channels = 0, bits = 0;
            uint sampleRate = 0;
            while (reader.BaseStream.Position + 8 <= payload.Length)
            {
                uint id = reader.ReadUInt32();
                int size = reader.ReadInt32();
                long next = reader.BaseStream.Position + size + (size & 1);
                if (id == 0x20746D66) // "fmt "
                {
                    format = reader.ReadUInt16();
                    channels = reader.ReadUInt16();
                    sampleRate = reader.ReadUInt32();
                    reader.ReadUInt32();
                    reader.ReadUInt16();
                    bits = reader.ReadUInt16();
                }
                else if (id == 0x61746164) // "data"
                {
                    if (format != 1 || channels != 1 || bits != 16 || sampleRate != 8000)
                        throw new NotSupportedException(string.Format("WAV format {0}, {1} channel(s), {2} bit, {3} Hz is not supported", format, channels, bits, sampleRate));
                    return new Pcm8K16AudioFile(fileName, reader.ReadBytes(Math.Min(size, payload.Length - (int)reader.BaseStream.Position)));
                }
                reader.BaseStream.Position = next;
            }
            throw new FormatException("WAV file has no data chunk: " + fileName);
        }
    }
}
