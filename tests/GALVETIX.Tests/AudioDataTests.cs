using System;
using System.IO;
using System.Linq;
using GALVETIX.Audio;
using GALVETIX.Audio.Filters;
using Xunit;

namespace GALVETIX.Tests
{
    public class AudioDataTests
    {
        [Fact]
        public void ClipRecodedToG729AndBackKeepsLengthAndSound()
        {
            var pcm = Sound.Voice(1000);
            var clip = new AudioDataInfo(AudioCodecInfo.PCM8k, pcm);
            Assert.True(clip.ChangeCodec(AudioCodecInfo.G729));
            Assert.Equal(1000, clip.Length);                // 8 kbit/s
            Assert.Equal(TimeSpan.FromSeconds(1), clip.Time);
            Assert.True(clip.ChangeCodec(AudioCodecInfo.PCM8k));
            Assert.Equal(pcm.Length, clip.Length);
            Assert.True(Sound.Likeness(pcm, clip.Data) > 0.7, Sound.Likeness(pcm, clip.Data).ToString());
        }

        [Fact]
        public void FramesRecodedToOpusAndBackKeepLengthAndSound()
        {
            var pcm = Sound.Voice(1000, 16000);
            using (var toOpus = new AudioRecoder(AudioCodecInfo.Opus))
            using (var toPcm = new AudioRecoder(AudioCodecInfo.PCM16k))
            using (var back = new MemoryStream())
            {
                for (int i = 0; i < pcm.Length; i += 640)
                {
                    var packet = toOpus.Recode(AudioCodecInfo.PCM16k, pcm.Skip(i).Take(640).ToArray());
                    // 16 kHz input picks wideband Opus; the packet tells its own 20 ms.
                    Assert.True(packet.Length < 200);
                    Assert.Equal(TimeSpan.FromMilliseconds(20), AudioCodecInfo.Opus.GetFrameTime(packet));
                    var frame = toPcm.Recode(AudioCodecInfo.OpusWb, packet);
                    back.Write(frame, 0, frame.Length);
                }
                Assert.Equal(pcm.Length, back.Length);
                Assert.True(Sound.Likeness(pcm, back.ToArray(), 400) > 0.8, Sound.Likeness(pcm, back.ToArray(), 400).ToString());
            }
        }

        [Fact]
        public void RecoderResamplesPcmAndPassesCompatibleDataOn()
        {
            using (var rec = new AudioRecoder(AudioCodecInfo.PCM8k))
            {
                var pcm16 = Sound.Voice(100, 16000);
                var pcm8 = rec.Recode(AudioCodecInfo.PCM16k, pcm16);
                Assert.Equal(pcm16.Length / 2, pcm8.Length);
                Assert.True(Sound.Likeness(Sound.Voice(100, 8000), pcm8, 2) > 0.95);
                Assert.Same(pcm8, rec.Recode(AudioCodecInfo.PCM8k, pcm8));
            }
            Assert.True(AudioCodecInfo.Opus.IsCompatible(AudioCodecInfo.OpusWb));
            Assert.Throws<NotSupportedException>(() => AudioCodecInfo.Ambe.GetEncoder());
        }

        [Fact]
        public void VolumeChangesSamplesInPlace()
        {
            var clip = new AudioDataInfo(AudioCodecInfo.PCM8k, Sound.Voice(100));
            var before = Sound.Rms(clip.Data);
            clip.ChangeVolume(50);
            Assert.InRange(Sound.Rms(clip.Data) / before, 0.49, 0.51);
            clip.ChangeVolume(0);                          // ignored
            Assert.InRange(Sound.Rms(clip.Data) / before, 0.49, 0.51);

            var alaw = new AudioDataInfo(AudioCodecInfo.PCM8k, Sound.Voice(100, 8000, 4000));
            alaw.ChangeCodec(AudioCodecInfo.PCMA);
            before = Sound.Rms(AudioCodecInfo.PCMA.GetDecoder().Decode(alaw.Data));
            alaw.ChangeVolume(200);
            Assert.InRange(Sound.Rms(AudioCodecInfo.PCMA.GetDecoder().Decode(alaw.Data)) / before, 1.9, 2.1);
        }

        [Fact]
        public void ExtractAndAppend()
        {
            var clip = new AudioDataInfo(AudioCodecInfo.PCM8k, new byte[100]);
            Assert.Equal(20, clip.Extract(80, 50).Length);
            Assert.Equal(0, clip.Extract(150, 50).Length);

            // A mono clip appended to a stereo one goes into both channels; another codec is recoded.
            var stereo = new AudioDataInfo(AudioCodecInfo.PCM8k, new byte[320], new byte[320]);
            var alaw = new AudioDataInfo(AudioCodecInfo.PCMA, Enumerable.Repeat((byte)0x55, 160).ToArray());
            stereo.Append(alaw);
            Assert.Equal(640, stereo.DataLeft.Length);
            Assert.Equal(stereo.DataLeft, stereo.DataRight);

            var joined = new AudioDataInfo(AudioCodecInfo.PCM8k, clip, stereo);
            Assert.True(joined.Stereo);
            Assert.Equal(740, joined.Length);

            var unsynced = new AudioDataInfo(AudioCodecInfo.PCM8k, new byte[300], new byte[200]);
            Assert.Throws<InvalidOperationException>(() => unsynced.Append(clip));
        }

        [Fact]
        public void BinaryFormRoundTripsAndOlderLayoutsRead()
        {
            var clip = new AudioDataInfo(AudioCodecInfo.PCMU, new byte[] { 1, 2 }, new byte[] { 3 }) { AudioType = AudioDataInfo.AudioTypes.Tone };
            var ms = new MemoryStream();
            clip.Serialize(new BinaryWriter(ms));
            ms.Position = 0;
            var copy = new AudioDataInfo(new BinaryReader(ms));
            Assert.Same(AudioCodecInfo.PCMU, copy.Codec);
            Assert.Equal(AudioDataInfo.AudioTypes.Tone, copy.AudioType);
            Assert.Equal(new byte[] { 3 }, copy.DataRight);
            // A copy keeps the type too.
            Assert.Equal(AudioDataInfo.AudioTypes.Tone, new AudioDataInfo(clip).AudioType);

            // No version: a first byte of 8 or more is the codec (type Voice), a smaller one the type.
            var old1 = new AudioDataInfo(new BinaryReader(new MemoryStream(new byte[] { 8, 0, 2, 0, 0, 0, 7, 7 })));
            Assert.Same(AudioCodecInfo.PCMA, old1.Codec);
            Assert.Equal(AudioDataInfo.AudioTypes.Voice, old1.AudioType);
            Assert.Equal(new byte[] { 7, 7 }, old1.Data);
            var old2 = new AudioDataInfo(new BinaryReader(new MemoryStream(new byte[] { 1, 18, 0, 0xFF, 0xFF, 0xFF, 0xFF })));
            Assert.Same(AudioCodecInfo.G729, old2.Codec);
            Assert.Equal(AudioDataInfo.AudioTypes.Notification, old2.AudioType);
            Assert.Null(old2.Data);
        }

        private static void speak(AudioDataWriter w, int ms) { for (int i = 0; i < ms; i += 20) w.Write(AudioCodecInfo.PCM8k, Sound.Voice(20)); }
        private static void pause(AudioDataWriter w, int ms) { for (int i = 0; i < ms; i += 20) w.Write(AudioCodecInfo.PCM8k, new byte[320]); }

        [Theory]
        [InlineData(true, new[] { 11.6, 12.8 })]
        [InlineData(false, new[] { 15.0, 9.4 })]
        public void WriterSplitsAtVoiceMarkers(bool detect, double[] pieces)
        {
            using (var w = new AudioDataWriter(false, AudioCodecInfo.PCMA) { DetectVoice = detect })
            {
                speak(w, 11000); pause(w, 700); speak(w, 6000); pause(w, 700); speak(w, 6000);
                w.Close();
                Assert.True(w.HasVoice);
                var parts = w.SplitByInterval(TimeSpan.FromSeconds(15));
                Assert.Equal(pieces, parts.Select(p => Math.Round(p.Time.TotalSeconds, 1)));
            }
        }

        [Fact]
        public void WriterDropsLongSilenceAndPadsStereo()
        {
            using (var w = new AudioDataWriter(false, AudioCodecInfo.PCM8k) { DetectVoice = true })
            {
                pause(w, 2000);
                w.Close();
                Assert.False(w.HasVoice);
                Assert.Equal(1200, w.Data.Time.TotalMilliseconds);   // silence past 1.2 s is dropped
            }
            using (var w = new AudioDataWriter(true, AudioCodecInfo.PCMA))
            {
                w.WriteLeft(AudioCodecInfo.PCM8k, Sound.Voice(400));
                w.WriteRight(AudioCodecInfo.PCM8k, Sound.Voice(100));
                w.Close();
                Assert.Equal(3200, w.Data.DataLeft.Length);
                Assert.Equal(3200, w.Data.DataRight.Length);
            }
            // With voice detection, the padding is kept although the left channel ended in a long pause.
            using (var w = new AudioDataWriter(true, AudioCodecInfo.PCM8k) { DetectVoice = true })
            {
                for (int i = 0; i < 1000; i += 20) w.WriteLeft(AudioCodecInfo.PCM8k, Sound.Voice(20));
                w.WriteRight(AudioCodecInfo.PCM8k, Sound.Voice(100));
                for (int i = 0; i < 2000; i += 20) w.WriteLeft(AudioCodecInfo.PCM8k, new byte[320]);
                w.Close();
                Assert.Equal(w.Data.DataLeft.Length, w.Data.DataRight.Length);
            }
        }

        [Fact]
        public void GainControlLeadsLevelToTarget()
        {
            using (var agc = new AudioAutoGainControl())
            {
                var quiet = Sound.Voice(2000, 8000, 1000);
                agc.Filter(8000, quiet);                        // level 0: off
                Assert.Equal(Sound.Voice(2000, 8000, 1000), quiet);

                agc.Initialize(32767 - 8000);                   // target peak 8000
                agc.Filter(8000, quiet);
                var loud = Sound.Voice(2000, 8000, 30000);
                agc.Filter(8000, loud);
                // After settling (last second), both stand near the target.
                Assert.InRange(Sound.Rms(quiet, 8000), 2000, 5000);   // was 450
                Assert.InRange(Sound.Rms(loud, 8000), 2000, 5000);    // was 13500
            }
        }

        [Fact]
        public void VoiceDetectorTellsSpeechFromBackground()
        {
            using (var vad = new AudioVoiceDetector(8000))
            {
                var noise = new Random(1);
                var hiss = Sound.Bytes(Enumerable.Range(0, 160).Select(i => (short)noise.Next(-400, 400)).ToArray());
                Assert.False(vad.Detect(hiss));
                Assert.True(vad.Detect(Sound.Voice(20)));
                Assert.False(vad.Detect(new byte[320]));
            }
        }
    }
}
