using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GALVETIX.Audio;
using GALVETIX.Audio.Enterprise.Enginee;
using GALVETIX.Audio.Enterprise;
using GALVETIX.Audio.Enterprise.Enginee.Info;
using GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Channel;
using GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Session;
using GALVETIX.Tests;
using GALVETIX.Time;
using Xunit;

namespace GALVETIX.AudioEnterprise.Tests
{
    public class RecordingTests : IDisposable
    {
        private static readonly DateTimeEx C_START = new DateTimeEx(2024, 5, 6, 7, 8, 9, DateTimeExKind.Utc);
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "audiorec-" + Guid.NewGuid().ToString("N"));
        // Caller speaks on channel 1 (PCM), the called side answers softly on channel 2 (A-law).
        private readonly byte[] m_caller = Sound.Voice(2000, 8000, 6000);
        private readonly byte[] m_called = Sound.Voice(2000, 8000, 2000);

        public RecordingTests() { Directory.CreateDirectory(m_dir); }
        public void Dispose() { Directory.Delete(m_dir, true); }

        private byte[] mix()
        {
            var m = (byte[])m_caller.Clone();
            AudioMixer.MixAudio(m, m_called);
            return m;
        }

        /// <summary>Writes a 2 s, two-channel session in 20 ms frames to a file of the given extension.</summary>
        private string record(string name)
        {
            var file = Path.Combine(m_dir, name);
            var alaw = AudioCodecInfo.PCMA.GetEncoder();
            using (var writer = AudioFileHelper.OpenWriter(file))
            {
                var session = new AudioSessionInfo { FrameSizeMs = 20, StartTime = C_START };
                session.Parameters.Add(new SessionParameter(SessionParameters.Caption, "call 1"));
                session.Parameters.Add(new SessionParameter(SessionParameters.Description, C_START));
                writer.OpenSession(session);
                var ch1 = new AudioChannelInfo(session, 1, AudioCodecInfo.PCM8k);
                var ch2 = new AudioChannelInfo(session, 2, AudioCodecInfo.PCMA);
                ch1.Parameters.Add(new ChannelParameter(ChannelParameters.Member, "2:17:Alice"));
                ch2.Parameters.Add(new ChannelParameter(ChannelParameters.Member, "2:18:Bob"));
                writer.OpenChannel(ch1);
                writer.OpenChannel(ch2);
                for (int i = 0; i < m_caller.Length; i += 320)
                {
                    var frame = new AudioFrameInfo(session, TimeSpan.FromMilliseconds(i / 16), TimeSpan.FromMilliseconds(20));
                    frame.Data.Add(new AudioFrameDataInfo(ch1, AudioCodecInfo.PCM8k, m_caller.Skip(i).Take(320).ToArray()));
                    frame.Data.Add(new AudioFrameDataInfo(ch2, AudioCodecInfo.PCMA, alaw.Encode(m_called.Skip(i).Take(320).ToArray())));
                    writer.WriteFrame(frame);
                }
                writer.CloseChannel(ch1);
                writer.CloseChannel(ch2);
                writer.CloseSession(session);
            }
            return file;
        }

        /// <summary>Reads every frame of the first session back as PCM per channel id.</summary>
        private static Dictionary<int, MemoryStream> readBack(string file, out AudioSessionInfo session)
        {
            var pcm = new Dictionary<int, MemoryStream>();
            var decoders = new Dictionary<int, AudioDecoder>();
            using (var reader = AudioFileHelper.OpenReader(file))
            {
                session = reader.GetSessions().Single();
                reader.CurrentSession = session;
                reader.CurrentPosition = TimeSpan.Zero;
                for (var frame = reader.ReadNextFrame(); frame != null; frame = reader.ReadNextFrame())
                    foreach (var d in frame.Data)
                    {
                        int id = d.Channel.Id;
                        if (!pcm.ContainsKey(id)) { pcm[id] = new MemoryStream(); decoders[id] = d.Codec.GetDecoder(); }
                        var b = decoders[id].Decode(d.Data);
                        pcm[id].Write(b, 0, b.Length);
                    }
            }
            return pcm;
        }

        [Fact]
        public void TnaKeepsSessionsChannelsAndFrames()
        {
            var pcm = readBack(record("a.tna"), out var session);
            Assert.Equal(TimeSpan.FromSeconds(2), session.Duration);
            Assert.Equal(C_START, session.StartTime);
            Assert.Equal("call 1", session.GetParameter(SessionParameters.Caption));
            Assert.Equal(C_START, session.GetParameter(SessionParameters.Description));
            Assert.Equal(new[] { AudioCodecInfo.PCM8k, AudioCodecInfo.PCMA }, session.Channels.Select(c => c.Codec));
            Assert.Equal(m_caller, pcm[1].ToArray());
            Assert.True(Sound.Likeness(m_called, pcm[2].ToArray(), 0) > 0.99);
        }

        [Fact]
        public void TnaWithTrailingZeroBytesOpens()
        {
            var file = record("a.tna");
            using (var f = File.Open(file, FileMode.Append)) f.Write(new byte[16], 0, 16);
            var open = System.Threading.Tasks.Task.Run(() => { using (var r = AudioFileHelper.OpenReader(file)) return r.GetSessions().Count; });
            Assert.True(open.Wait(5000));                              // the zero-length padding blocks are skipped
            Assert.Equal(1, open.Result);
        }

        [Fact]
        public void WavMixesChannelsIntoOne()
        {
            var pcm = readBack(record("a.wav"), out var session);
            Assert.Equal(TimeSpan.FromSeconds(2), session.Duration);
            Assert.Single(pcm);
            // The reader cuts the file into whole 60 ms frames: 33 of them.
            Assert.Equal(1980 * 16, pcm[1].Length);
            Assert.True(Sound.Likeness(mix(), pcm[1].ToArray(), 0) > 0.99);
        }

        [Fact]
        public void OggHoldsTheMixAsOpus()
        {
            var pcm = readBack(record("a.ogg"), out var session);
            Assert.Equal(2, Math.Round(session.Duration.TotalSeconds, 1));
            Assert.Same(AudioCodecInfo.Opus, session.Channels.Single().Codec);
            Assert.True(Sound.Likeness(mix(), pcm.Values.Single().ToArray(), 400) > 0.8);
        }

        [Theory]
        [InlineData("a.tna")]
        [InlineData("a.ogg")]
        public void ConvertedToWav(string source)
        {
            var wav = Path.Combine(m_dir, "b.wav");
            AudioFileHelper.ConvertFile(record(source), wav);
            var pcm = readBack(wav, out var session);
            Assert.Equal(2, Math.Round(session.Duration.TotalSeconds, 1));
            Assert.True(Sound.Likeness(mix(), pcm[1].ToArray(), 400) > 0.8);
        }

        [Fact]
        public void TwoRecordingsMergedIntoOne()
        {
            var files = new[] { record("a.tna"), record("b.tna") };
            var merged = Path.Combine(m_dir, "m.tna");
            using (var dst = File.Create(merged))
                AudioFileHelper.MergeFiles(dst, AudioFileTypes.Tna, files);
            using (var reader = AudioFileHelper.OpenReader(merged))
            {
                var sessions = reader.GetSessions();
                Assert.Equal(2, sessions.Count);
                Assert.All(sessions, s => Assert.Equal(TimeSpan.FromSeconds(2), s.Duration));
                Assert.All(sessions, s => Assert.Equal(2, s.Channels.Count));
            }
            Assert.Equal(new[] { AudioCodecInfo.Opus }, AudioFileHelper.GetStoreCodecs(AudioFileTypes.Ogg));
            Assert.Throws<FormatException>(() => AudioFileHelper.OpenWriter(Path.Combine(m_dir, "x.mp3")));
        }

        [Fact]
        public void FileFramesAreDumped()
        {
            var dump = Path.Combine(m_dir, "dump.txt");
            AudioFileHelper.Dump(record("a.tna"), dump);
            var text = File.ReadAllText(dump);
            Assert.Contains("G.711 A-Law/8000", text);
            Assert.Contains("call 1", text);
            Assert.True(text.Split('\n').Length > 100, text);
        }

        [Fact]
        public void StreamPausesAndSeeks()
        {
            var got = new List<(DateTime At, AudioDataEventArgs E)>();
            var done = new ManualResetEventSlim();
            using (var player = new AudioStreamPlayer(record("a.tna")))
            {
                player.Data += (s, e) => { lock (got) got.Add((DateTime.UtcNow, e)); };
                player.Done += (s, e) => done.Set();
                player.Open();
                Thread.Sleep(300);
                player.Pause();
                Thread.Sleep(100);
                int paused;
                lock (got) paused = got.Count;
                Thread.Sleep(300);
                lock (got) Assert.Equal(paused, got.Count);      // nothing while paused
                Assert.InRange(paused, 8, 25);                      // about 20 ms a frame
                player.CurrentPosition = TimeSpan.FromMilliseconds(1500);
                player.Resume();
                Assert.True(done.Wait(3000));
                lock (got)
                {
                    // After the seek, 500 ms (25 frames) are left to play, from the 1.5 s mark on.
                    Assert.Equal(paused + 25, got.Count);
                    Assert.Same(AudioCodecInfo.PCM8k, got[paused].E.Codec);
                    var expect = mix().Skip(1500 * 16).Take(320).ToArray();
                    Assert.True(Sound.Likeness(expect, got[paused].E.Data, 0) > 0.99);
                    Assert.Equal((ushort)(got[paused - 1].E.SeqNumber + 1), got[paused].E.SeqNumber);
                }
            }
        }
    
        [Fact]
        public void PlayerCoreLaysOutCallersAndPlaysFromAPosition()
        {
            var core = new AudioPlayerCore();
            int frames = 0;
            var done = new ManualResetEventSlim();
            core.Data += (s, e) => Interlocked.Increment(ref frames);
            core.Done += (s, e) => done.Set();
            core.InitializeNewRecord(record("a.tna"));
            Assert.Equal(TimeSpan.FromSeconds(2), core.TotalDuration);
            Assert.Equal(new[] { "Alice", "Bob" }, core.PlayerRecord.TrackLines.Select(t => t.Caller.Name));
            Assert.Equal(2, core.PlayerRecord.TrackLines[1].TrackLineElements[0].DecodedPcm.Time.TotalSeconds);

            core.CurrentPosition = TimeSpan.FromMilliseconds(1234);     // to the frame at 1220 ms
            Assert.Equal(TimeSpan.FromMilliseconds(1220), core.CurrentPosition);
            Assert.Equal(C_START + TimeSpan.FromMilliseconds(1220), core.ActualTimePos);
            Assert.Equal("Alice", core.ActualSpeaker);
            core.Play();
            Assert.True(done.Wait(3000));
            Assert.Equal(39, frames);                                  // 780 ms of 20 ms frames
        }

        [Fact]
        public void PlayerCorePlaysFromASeekIntoASessionOfLongerFrames()
        {
            // 1 s of 20 ms frames, then a session of 60 ms frames at 1000, 1060, ... 1900 ms.
            var file = Path.Combine(m_dir, "two-sessions.tna");
            using (var writer = AudioFileHelper.OpenWriter(file))
                foreach (var (size, count) in new[] { (20, 50), (60, 16) })
                {
                    var session = new AudioSessionInfo { FrameSizeMs = (ushort)size, StartTime = C_START };
                    writer.OpenSession(session);
                    var ch = new AudioChannelInfo(session, 1, AudioCodecInfo.PCM8k);
                    writer.OpenChannel(ch);
                    for (int i = 0; i < count; i++)
                    {
                        var frame = new AudioFrameInfo(session, TimeSpan.FromMilliseconds(i * size), TimeSpan.FromMilliseconds(size));
                        frame.Data.Add(new AudioFrameDataInfo(ch, AudioCodecInfo.PCM8k, m_caller.Skip(i * size * 16).Take(size * 16).ToArray()));
                        writer.WriteFrame(frame);
                    }
                    writer.CloseChannel(ch);
                    writer.CloseSession(session);
                }
            var core = new AudioPlayerCore();
            int frames = 0;
            var done = new ManualResetEventSlim();
            core.Data += (s, e) => Interlocked.Increment(ref frames);
            core.Done += (s, e) => done.Set();
            core.InitializeNewRecord(file);
            core.CurrentPosition = TimeSpan.FromMilliseconds(1500);     // between the frames at 1480 and 1540 ms
            core.Play();
            Assert.True(done.Wait(3000));
            Assert.Equal(7, frames);                                   // from 1540 to 1900 ms
        }

        [Fact]
        public void PlayerCorePlaysAnOggOf20MsPacketsToTheEnd()
        {
            var ogg = Path.Combine(m_dir, "b.ogg");
            AudioFileHelper.ConvertFile(record("a.tna"), ogg);
            var core = new AudioPlayerCore();
            var done = new ManualResetEventSlim();
            core.Done += (s, e) => done.Set();
            core.InitializeNewRecord(ogg);
            core.Play();
            Assert.True(done.Wait(5000));                              // the 2 s record plays to Done
        }
    }
}
