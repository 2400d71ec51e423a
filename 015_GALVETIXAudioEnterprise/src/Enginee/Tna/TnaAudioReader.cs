/*
 * Reads timed audio frames from a Tna stream. Open parses the session list with TnaEnginee,
 * selects the first session, and starts at position zero. Frames are then served one at a time
 * from a cache that is filled ahead of the playback position. The current session, the position in
 * milliseconds and the cache are shared state. Changing the session or seeking clears or refills
 * the cache through PrepareNextFrame, and ReadNextFrame removes the head frame only when it
 * belongs to the current session and starts at the current position.
 */
namespace GALVETIX.Audio.Enterprise.Enginee.Tna
{
    using GALVETIX.Audio.Enterprise.Enginee.Info;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class TnaAudioReader : IAudioReader, IDisposable
    {
        private Stream m_stream;
        private List<AudioSessionInfo> m_sessions;
        private AudioSessionInfo m_session;
        private int m_positionMs;
        /// <summary>
        /// Holds consecutive frames of m_session, starting at m_positionMs, so the first element is
        /// the next frame to return.
        /// </summary>
        private List<AudioFrameInfo> m_audioCache = new List<AudioFrameInfo>();

        public void Dispose()
        {
            Close();
        }

        public AudioFileTypes FileType =>
            AudioFileTypes.Tna;

        /// <summary>
        /// The reader keeps the stream and disposes it in Close. When no sessions are found,
        /// m_session keeps its previous value (null on a new reader), and PrepareNextFrame then
        /// adds nothing.
        /// </summary>
        public void Open(Stream stream)
        {
            this.m_stream = stream;
            this.m_sessions = TnaEnginee.ReadSessions(this.m_stream);
            if (this.m_sessions.Count > 0)
            {
                this.m_session = this.m_sessions[0];
            }
            this.m_positionMs = 0;
            this.PrepareNextFrame();
        }

        public void Close()
        {
            if (this.m_stream != null)
            {
                // Errors from disposing are swallowed, so the fields below are always reset.
                try
                {
                    this.m_stream.Dispose();
                }
                catch
                {
                }
                this.m_stream = null;
            }
            this.m_sessions = null;
            this.m_session = null;
        }

        public List<AudioSessionInfo> GetSessions() => 
            this.m_sessions;

        /// <summary>
        /// Returns the PCM codec for the highest channel sample rate across all sessions, never
        /// below 8000. Opus channels count as the wideband Opus rate instead of their own rate. For
        /// example, channels at 8000 and 16000 give GetBestPcmCodec(16000).
        /// </summary>
        public AudioCodecInfo GetBestPcmCodec()
        {
            if (this.m_sessions == null)
            {
                return AudioCodecInfo.PCM8k;
            }
            int sampleRate = 0x1f40;
            foreach (AudioSessionInfo session in this.m_sessions)
            {
                foreach (AudioChannelInfo channel in session.Channels)
                {
                    int rate = channel.Codec.IsOpus ? AudioCodecInfo.OpusWb.SampleRate : channel.Codec.SampleRate;
                    if (rate > sampleRate)
                    {
                        sampleRate = rate;
                    }
                }
            }
            return AudioCodecInfo.GetBestPcmCodec(sampleRate);
        }

        public AudioSessionInfo CurrentSession
        {
            get => 
                this.m_session;
            // Nothing happens for null, for the session already selected, for a session not in the
            // list, or before Open. A newly chosen session restarts at 0 with an empty cache.
            set
            {
                if (this.m_sessions != null)
                {
                    if ((value != null) && !ReferenceEquals(value, this.m_session))
                    {
                        if (!this.m_sessions.Contains(value))
                        {
                            return;
                        }
                        this.m_session = value;
                        this.m_positionMs = 0;
                        this.m_audioCache.Clear();
                        this.PrepareNextFrame();
                    }
                }
            }
        }

        public TimeSpan CurrentPosition
        {
            get => 
                TimeSpan.FromMilliseconds((double) this.m_positionMs);
            set
            {
                if (this.m_session != null)
                {
                    // The value is truncated to whole milliseconds, clamped to the range 0 to
                    // Duration, then rounded down to a frame boundary. With 20 ms frames, 1234.7
                    // ms becomes 1220.
                    this.m_positionMs = (int) value.TotalMilliseconds;
                    if (this.m_positionMs > this.m_session.Duration.TotalMilliseconds)
                    {
                        this.m_positionMs = (int) this.m_session.Duration.TotalMilliseconds;
                    }
                    else if (this.m_positionMs < 0)
                    {
                        this.m_positionMs = 0;
                    }
                    this.m_positionMs = (this.m_positionMs / this.m_session.FrameSizeMs) * this.m_session.FrameSizeMs;
                    this.PrepareNextFrame();
                }
            }
        }

        /// <summary>
        /// The cache is kept only if its head matches the session and position; otherwise it is
        /// cleared. It is refilled only while it holds fewer than 30 seconds of frames and ends
        /// before the session does. With 20 ms frames, that limit is 1500 frames.
        /// </summary>
        public void PrepareNextFrame()
        {
            if ((this.m_audioCache.Count == 0) || !ReferenceEquals(this.m_audioCache[0].Session, this.m_session) || ((int) this.m_audioCache[0].Offset.TotalMilliseconds != this.m_positionMs))
            {
                this.m_audioCache.Clear();
            }
            if (this.m_stream != null)
            {
                if (this.m_session != null)
                {
                    if (this.m_positionMs < (int) this.m_session.Duration.TotalMilliseconds)
                    {
                        int count = 30000 / this.m_session.FrameSizeMs;
                        if (this.m_audioCache.Count < count)
                        {
                            if ((this.m_audioCache.Count <= 0) || ((this.m_audioCache[this.m_audioCache.Count - 1].Offset + this.m_audioCache[this.m_audioCache.Count - 1].Duration) < this.m_session.Duration))
                            {
                                TimeSpan cacheLastOffset;
                                if (this.m_audioCache.Count > 0)
                                {
                                    cacheLastOffset = this.m_audioCache[this.m_audioCache.Count - 1].Offset + this.m_audioCache[this.m_audioCache.Count - 1].Duration;
                                }
                                else
                                {
                                    cacheLastOffset = TimeSpan.FromMilliseconds((double) this.m_positionMs);
                                }
                                // At most six blocks are read per call. Reading moves on to the
                                // next block only while the cache holds fewer than twice the
                                // limit, and it stops when no block covers the offset or the
                                // offset reaches Duration.
                                int attempt = 0;
                                while (true)
                                {
                                    if (attempt < 6)
                                    {
                                        if (cacheLastOffset < this.m_session.Duration)
                                        {
                                            // Finds the block whose time span contains the offset
                                            // where the cache ends.
                                            AudioBlockInfo block = this.m_session.Data.Find(item => (item.StartDuration <= cacheLastOffset) && ((item.StartDuration + item.Duration) > cacheLastOffset));
                                            if (block != null)
                                            {
                                                foreach (AudioFrameInfo frame in TnaEnginee.ReadBlockFrames(this.m_stream, this.m_session, block))
                                                {
                                                    // Frames before the cache end are skipped. Gaps are
                                                    // filled with frames built only from session, offset
                                                    // and FrameSizeMs, so the cache stays contiguous.
                                                    // For example, with the cache ending at 100 ms and
                                                    // the next frame at 160 ms, fillers are added at
                                                    // 100, 120 and 140.
                                                    if (frame.Offset >= cacheLastOffset)
                                                    {
                                                        while (cacheLastOffset < frame.Offset)
                                                        {
                                                            this.m_audioCache.Add(new AudioFrameInfo(this.m_session, cacheLastOffset, TimeSpan.FromMilliseconds((double) this.m_session.FrameSizeMs)));
                                                            cacheLastOffset += TimeSpan.FromMilliseconds((double) this.m_session.FrameSizeMs);
                                                        }
                                                        this.m_audioCache.Add(frame);
                                                        cacheLastOffset += frame.Duration;
                                                    }
                                                }
                                                if (this.m_audioCache.Count < (count * 2))
                                                {
                                                    attempt++;
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public AudioFrameInfo ReadNextFrame()
        {
            // Refills the cache when its head is not the frame expected at the current position.
            if ((this.m_audioCache.Count == 0) || !ReferenceEquals(this.m_audioCache[0].Session, this.m_session) || ((int) this.m_audioCache[0].Offset.TotalMilliseconds != this.m_positionMs))
            {
                this.PrepareNextFrame();
            }
            // Returns null when no frame starts at the current position, such as past the session
            // end or with no session selected.
            if ((this.m_audioCache.Count == 0) || !ReferenceEquals(this.m_audioCache[0].Session, this.m_session) || ((int) this.m_audioCache[0].Offset.TotalMilliseconds != this.m_positionMs))
            {
                return null;
            }
            AudioFrameInfo frame = this.m_audioCache[0];
            this.m_audioCache.RemoveAt(0);
            // Advancing by the frame's own duration makes the next cached frame start exactly at
            // the new position.
            this.m_positionMs += (int) frame.Duration.TotalMilliseconds;
            return frame;
        }

        /// <summary>
        /// Delegates to TnaEnginee with the given stream, not the reader's own stream.
        /// </summary>
        public void Dump(Stream stream, System.IO.TextWriter writer)
        {
            TnaEnginee.Dump(stream, writer);
        }
    }
}
