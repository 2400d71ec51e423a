/*
 * Represents one frame of a session, holding one data entry per channel. It serializes the frame
 * as a variable-length count followed by each entry's channel id, byte length and raw bytes.
 * ReadFrame looks up channel ids in the session's channel list and decides each entry's length
 * from the session version and codec.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BelneLin.SwiftV2.Audio
{
    public class AudioFrameInfo
    {
        public List<AudioFrameDataInfo> Data { get; } = new List<AudioFrameDataInfo>();

        public AudioFrameInfo(AudioSessionInfo session, TimeSpan offset, TimeSpan duration)
        {
            Session = session;
            Offset = offset;
            Duration = duration;
        }

        public AudioSessionInfo Session { get; }
        public TimeSpan Offset { get; }
        public TimeSpan Duration { get; }

        public void Dump(TextWriter writer)
        {
            writer.Write("FRAME:");

            foreach (var entry in Data)
            {
                writer.Write(" " + entry.Channel.Id + ":" + entry.Data.Length);
            }
            writer.WriteLine();
        }

        /// <summary>
        /// Always writes an explicit length, which is what ReadFrame expects for version 2 and
        /// later.
        /// </summary>
        internal void WriteFrame(Stream stream)
        {
            WriteUIntVar(stream, (uint)Data.Count);
            foreach (var entry in Data)
            {
                WriteUIntVar(stream, entry.Channel.Id);
                WriteUIntVar(stream, (uint)entry.Data.Length);
                stream.Write(entry.Data, 0, entry.Data.Length);
            }
        }

        internal void ReadFrame(Stream stream, AudioSessionInfo session)
        {
            int dataCount = (int)ReadUIntVar(stream);
            for (int i = 0; i < dataCount; i++)
            {

                uint channelId = ReadUIntVar(stream);
                AudioChannelInfo channel = session.Channels.Find(item => item.Id == channelId);

                int dataLength;
                // Version 2 and later always store the length. Older data stores it only for
                // variable-length codecs and otherwise derives it, e.g. PCMU with a 60 ms frame
                // size reads 480 bytes.
                if (session.Version >= 2)
                    dataLength = (int)ReadUIntVar(stream);
                else if (channel.Codec.IsVariableLength)
                    dataLength = (int)ReadUIntVar(stream);
                else
                    dataLength = channel.Codec.GetFrameSize(session.FrameSizeMs);

                // Rejects negative lengths, which the int cast produces for stored values above
                // int.MaxValue. On seekable streams it also rejects lengths that run past the end
                // of the stream.
                if (dataLength < 0 || (stream.CanSeek && dataLength > stream.Length - stream.Position))
                    throw new InvalidDataException("Frame data length exceeds the available data.");

                var data = new byte[dataLength];
                stream.Read(data, 0, data.Length);

                Data.Add(new AudioFrameDataInfo(channel, channel.Codec, data));
            }
        }

        /// <summary>
        /// Little-endian base-128 encoding: seven low bits per byte, with the high bit set while
        /// more bytes follow. So 300 is written as 0xAC 0x02, and 0 as a single 0x00.
        /// </summary>
        private void WriteUIntVar(Stream stream, uint value)
        {
            do
            {
                var b = (byte)(value & 0x7F);
                if (value != b)
                    b |= 0x80;
                stream.WriteByte(b);
                value >>= 7;

            } while (value != 0);
        }

        /// <summary>
        /// Inverse of WriteUIntVar: 0xAC 0x02 gives 44 | (2 &lt;&lt; 7) = 300. Running out of bytes
        /// in the middle of a number throws.
        /// </summary>
        private uint ReadUIntVar(Stream stream)
        {
            uint value = 0;
            int shift = 0;
            byte b;
            do
            {
                int read = stream.ReadByte();
                if (read < 0)
                    throw new EndOfStreamException("Stream ended inside a variable-length integer.");
                b = (byte)read;
                value |= (uint)((b & 0x7F) << shift);
                shift += 7;
            } while((b & 0x80) != 0);

            return value;
        }

       

    }
}
