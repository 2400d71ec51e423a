/*
 * Models a recorded session (id, start time, duration, frame size, parameters, channels and data
 * blocks) and reads or writes its header block in a seekable stream. Writing takes two steps.
 * WriteSessionHeader lays out the header with zero placeholders and patches in its own length;
 * after the session data is written, UpdateSessionHeader patches the total length and duration at
 * fixed offsets from BlockOffset. ReadSessions walks a stream block by block, starting a new
 * session at each header marker and attaching later data and channel blocks to the most recent
 * one. The internal Version, BlockOffset, BlockLength and TotalLength carry state between these
 * calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Swift;
using GALVETIX.Time;

namespace BelneLin.SwiftV2.Audio
{
    public class AudioSessionInfo
    {
        public Guid Id { get; } = Guid.NewGuid();

        public const uint SessionHeader = 0x544E4153;

        public DateTimeEx StartTime { get; set; } = DateTimeEx.MinValue;
        public TimeSpan Duration { get; set; } = TimeSpan.Zero;

        /// <summary>
        /// Defaults to 60 ms. The copy constructor assigns this field directly, so it bypasses the
        /// rounding in FrameSizeMs.
        /// </summary>
        private ushort m_frameSizeMs = 60;

        public List<SessionParameter> Parameters { get; } = new List<SessionParameter>();
        public List<AudioChannelInfo> Channels { get; } = new List<AudioChannelInfo>();

        public List<AudioBlockInfo> Data { get; } = new List<AudioBlockInfo>();

        public AudioSessionInfo()
        {
        }

        public AudioSessionInfo(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// Copies the header values and shares the same SessionParameter objects with source;
        /// Channels and Data start empty.
        /// </summary>
        public AudioSessionInfo(AudioSessionInfo source)
        {
            Id = source.Id;
            Version = source.Version;
            StartTime = source.StartTime;
            Duration = source.Duration;
            m_frameSizeMs = source.m_frameSizeMs;
            Parameters.AddRange(source.Parameters);
        }

        #region Getters and Setters

        /// <summary>
        /// Rounds down to a multiple of 20 ms with a floor of 20: 70 becomes 60, 15 becomes 20, and
        /// 65535 becomes 65520.
        /// </summary>
        public ushort FrameSizeMs
        {
            get { return m_frameSizeMs; }
            set
            {
                m_frameSizeMs = (ushort)(value / 20 * 20);
                if (m_frameSizeMs == 0)
                    m_frameSizeMs = 20;
            }
        }


        /// <summary>
        /// Returns the value of the first parameter with that id, or null when none matches, so a
        /// stored null cannot be told apart from a missing parameter.
        /// </summary>
        public object GetParameter(SessionParameters id)
        {
            foreach (SessionParameter parameter in Parameters)
            {

                if (parameter.Id == id)
                    return parameter.Value;
            }
            return null;
        }

        #endregion

        #region Internal Members

        internal ushort Version { get; set; }
        internal long BlockOffset { get; set; }
        internal int BlockLength { get; set; }
        internal int TotalLength { get; set; }

        #endregion

        public void Dump(TextWriter writer)
        {
            writer.WriteLine();
            writer.WriteLine("SESSION");
            writer.WriteLine("Location: " + BlockOffset + ":" + BlockLength);
            writer.WriteLine("Version: " + Version);
            writer.WriteLine("Total Length: " + TotalLength);
            writer.WriteLine("Duration: " + Duration);
            writer.WriteLine("Start Time: " + StartTime);
            writer.WriteLine("Frame Size: " + m_frameSizeMs);

            foreach (var p in Parameters)
            {
                p.Dump(writer);
            }

            foreach (var c in Channels)
            {
                c.Dump(writer);
            }
        }


        #region Private Members

        /// <summary>
        /// Header layout: marker, block length, version, total length, duration in 10 ms units,
        /// 8-byte start time, frame size, parameter count, then the parameters. Version is forced
        /// to 3, so the start time is read back as UTC. The block length is unknown until the
        /// parameters are written, so a zero goes at offset 4 and is patched afterwards, leaving
        /// the stream positioned at the end of the header.
        /// </summary>
        internal void WriteSessionHeader(Stream stream)
        {
            Version = 3;
            BlockOffset = stream.Position;
            Formatter.WriteLeUInt32(stream, SessionHeader);
            Formatter.WriteLeUInt32(stream, 0);
            Formatter.WriteLeUInt16(stream, Version);
            Formatter.WriteLeUInt32(stream, 0);
            Formatter.WriteLeUInt32(stream, 0);
            WriteDateTime(stream, StartTime);
            Formatter.WriteLeUInt16(stream, FrameSizeMs);
            Formatter.WriteLeUInt16(stream, (ushort)Parameters.Count);
            foreach (var parameterInfo in Parameters)
            {
                parameterInfo.WriteParameter(stream);
            }

            long blockEnd = stream.Position;
            BlockLength = (int)(blockEnd - BlockOffset);
            stream.Seek(BlockOffset + 4, SeekOrigin.Begin);
            Formatter.WriteLeUInt32(stream, (uint)BlockLength);
            stream.Seek(blockEnd, SeekOrigin.Begin);
        }

        /// <summary>
        /// Must follow WriteSessionHeader on the same stream because it relies on BlockOffset.
        /// Offset 10 is just past the marker, block length and version. It overwrites the total
        /// length (header plus everything written since) and then the duration, e.g. 12.345 s is
        /// stored as 1234.
        /// </summary>
        internal void UpdateSessionHeader(Stream stream)
        {
            long streamEnd = stream.Position;
            uint dataLength = (uint)(streamEnd - BlockOffset);
            stream.Seek(BlockOffset + 10, SeekOrigin.Begin);
            Formatter.WriteLeUInt32(stream, dataLength);
            Formatter.WriteLeUInt32(stream, (uint)(Duration.TotalMilliseconds / 10));
            TotalLength = (int)dataLength;

            stream.Seek(streamEnd, SeekOrigin.Begin);
        }


        /// <summary>
        /// Mirrors WriteSessionHeader but discards the marker. Duration comes back in 10 ms steps
        /// (1234 gives 12.34 s), and the frame size passes through the FrameSizeMs rounding. The
        /// final seek uses the stored block length, so any header bytes beyond the parameters are
        /// skipped.
        /// </summary>
        private void ReadSessionHeader(Stream stream)
        {
            BlockOffset = stream.Position;
            Formatter.ReadLeUInt32(stream);
            BlockLength = (int)Formatter.ReadLeUInt32(stream);
            Version = Formatter.ReadLeUInt16(stream);
            TotalLength = (int)Formatter.ReadLeUInt32(stream);
            Duration = TimeSpan.FromMilliseconds(Formatter.ReadLeUInt32(stream) * 10);
            StartTime = ReadDateTime(Version, stream);
            FrameSizeMs = Formatter.ReadLeUInt16(stream);

            int parameterCount = Formatter.ReadLeUInt16(stream);
            for (var i = 0; i < parameterCount; i++)
            {
                var param = new SessionParameter(SessionParameters.None, null);
                param.ReadParameter(stream);
                Parameters.Add(param);
            }

            stream.Seek(BlockOffset + BlockLength, SeekOrigin.Begin);
        }



        /// <summary>
        /// Each block's 4-byte marker is peeked and then rewound, so the block's own reader sees it
        /// again. Data and channel blocks that appear before any session header are skipped with
        /// AudioBlockInfo.SkipBlock, and so are blocks with unknown markers. The loop runs until
        /// the stream position reaches its length.
        /// </summary>
        public static List<AudioSessionInfo> ReadSessions(Stream stream)
        {
            List<AudioSessionInfo> sessions = new List<AudioSessionInfo>();

            AudioSessionInfo session = null;
            do
            {
                uint blockMarker = Formatter.ReadLeUInt32(stream);
                stream.Seek(-4, SeekOrigin.Current);

                switch (blockMarker)
                {
                    case 0x544E4144:
                        {
                            if (session == null)
                            {
                                AudioBlockInfo.SkipBlock(stream);
                                break;
                            }

                            var block = new AudioBlockInfo();
                            block.ReadDataHeader(stream);
                            session.Data.Add(block);
                            break;
                        }

                    case 0x544E4143:
                        {
                            if (session == null)
                            {
                                AudioBlockInfo.SkipBlock(stream);
                                break;
                            }

                            var channel = new AudioChannelInfo(session, 0, null);
                            channel.ReadChannelInfo(stream);
                            session.Channels.Add(channel);
                            break;
                        }

                    case SessionHeader:
                        {
                            session = new AudioSessionInfo();
                            session.ReadSessionHeader(stream);
                            sessions.Add(session);
                            break;
                        }

                    default:
                        AudioBlockInfo.SkipBlock(stream);
                        break;
                }

            } while (stream.Position < stream.Length);

            return sessions;
        }

        #endregion


        #region Static Helpers

        /// <summary>
        /// Stores UTC fields with the year in two little-endian bytes and milliseconds in
        /// hundredths, so 987 ms is written as 98 and read back as 980. MinValue is written as
        /// eight zero bytes.
        /// </summary>
        private static void WriteDateTime(Stream stream, DateTimeEx value)
        {
            var buffer = new byte[8];
            if (value != DateTimeEx.MinValue)
            {
                buffer[0] = (byte)(value.UtcDateTime.Year & 0xFF);
                buffer[1] = (byte)((value.UtcDateTime.Year >> 8) & 0xFF);
                buffer[2] = (byte)(value.UtcDateTime.Month);
                buffer[3] = (byte)(value.UtcDateTime.Day);
                buffer[4] = (byte)(value.UtcDateTime.Hour);
                buffer[5] = (byte)(value.UtcDateTime.Minute);
                buffer[6] = (byte)(value.UtcDateTime.Second);
                buffer[7] = (byte)(value.UtcDateTime.Millisecond / 10);
            }
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// A zero year maps back to MinValue. Version 3 and later store UTC; earlier versions are
        /// read as local time.
        /// </summary>
        private static DateTimeEx ReadDateTime(ushort version, Stream stream)
        {
            var buffer = new byte[8];
            stream.Read(buffer, 0, buffer.Length);

            var year = BitConverter.ToInt16(buffer, 0);
            if (year == 0)
                return DateTimeEx.MinValue;

            DateTimeExKind kind = version >= 3 ? DateTimeExKind.Utc : DateTimeExKind.Local;
            return new DateTimeEx(year, buffer[2], buffer[3], buffer[4], buffer[5], buffer[6], buffer[7] * 10, kind);
        }

        #endregion


    }
}
