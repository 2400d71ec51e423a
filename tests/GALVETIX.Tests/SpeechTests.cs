using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using GALVETIX.Audio;
using GALVETIX.Audio.Filters;
using GALVETIX.Audio.Speech;
using TranscriptionService;
using Xunit;

namespace GALVETIX.Tests
{
    public class SpeechTests : IDisposable
    {
        // Words pocketsphinx finds in part in espeak-ng's 8 kHz speech ("what do you"); dithered, they changed from one request to the next.
        private const string Words = "Inspect the river gauge";
        private readonly TranscriptionServer m_server = new TranscriptionServer();

        public SpeechTests()
        {
            Transcriptor.Config = new TranscriptorConfig { Url = m_server.Url, OpenAIKey = m_server.Key, Model = "whisper-1", Language = new CultureInfo("en-US") };
        }

        public void Dispose()
        {
            Transcriptor.Config = new TranscriptorConfig();
            m_server.Dispose();
        }

        [Fact]
        public void TextIsSynthesizedToAClip()
        {
            var clip = AudioSynthesizer.GenerateSpeech("Transcription test", 200, 100);
            Assert.Same(AudioCodecInfo.StoreMemory, clip.Codec);
            Assert.InRange(clip.Time.TotalSeconds, 1, 5);
            var pcm = clip.Codec.GetDecoder().Decode(clip.Data);
            Assert.True(Sound.Rms(pcm, 0, 1600) < 20);           // the 200 ms pause before
            Assert.True(Sound.Rms(pcm, 1600) > 500);
            Assert.Contains(AudioSynthesizer.GetAllVoices(), v => v.Length > 0);
        }

        [Fact]
        public void SpeechIsTranscribedThroughTheServiceAlikeEachTime_AndSilenceIsNot()
        {
            var speech = AudioSynthesizer.GenerateSpeech(Words, 200, 200);
            string words = Transcriptor.TranscriptAsync(speech).Result;
            Assert.NotEmpty(words);
            // One file always gets the same words.
            for (int i = 0; i < 2; i++) Assert.Equal(words, Transcriptor.TranscriptAsync(speech).Result);
            Assert.Equal("whisper-1", m_server.LastFields["model"]);
            Assert.Equal("en", m_server.LastFields["language"]);
            Assert.Equal("", Transcriptor.TranscriptAsync(new AudioDataInfo(AudioCodecInfo.PCM8k, new byte[16000])).Result);
        }

        [Fact]
        public void ServiceErrorsAreReportedWithoutTheKey()
        {
            var config = new TranscriptorConfig { Url = m_server.Url, OpenAIKey = "sk-proj-wrong", Model = "whisper-1" };
            Assert.False(Transcriptor.Test(config, out var error));
            Assert.Equal("Unauthorized: Incorrect API key provided", error);
            Assert.True(Transcriptor.Test(Transcriptor.Config, out error), error);

            Transcriptor.Config = new TranscriptorConfig();   // not configured: nothing is sent
            Assert.Equal("", Transcriptor.TranscriptAsync(new AudioDataInfo(AudioCodecInfo.PCMA, new byte[800])).Result);
        }

        [Fact]
        public void LiveStreamIsCutAtPausesAndTranscribed()
        {
            var st = new AudioStreamTranscriptor(42);
            var got = new System.Collections.Concurrent.ConcurrentQueue<SrtDataEventArgs>();
            st.Transcripted += (s, e) => got.Enqueue(e);
            uint ts = 1000;
            var speech = AudioSynthesizer.GenerateSpeech(Words, 0, 400).Data;                                     // speech, 400 ms pause: cut
            for (int i = 0; i < speech.Length; i += 160, ts += 160) st.Transcript(AudioCodecInfo.PCMA, speech.Skip(i).Take(160).ToArray(), ts);
            for (int i = 0; i < 20; i++, ts += 160) st.Transcript(AudioCodecInfo.PCM8k, new byte[320], ts);     // silence only: not sent
            for (int i = 0; i < 150 && got.Count < 1; i++) Thread.Sleep(100);   // recognising takes a second or two
            Thread.Sleep(300);
            Assert.Single(got);
            Assert.True(got.TryPeek(out var e1));
            Assert.Equal(1, m_server.Requests);
            Assert.Equal(1000u, e1.Timestamp);
            Assert.Equal(42u, e1.SSRC);
            Assert.NotEmpty(new SrtDataInfo(e1.Data.ToArray()).NewText);
            st.Dispose();
        }
    }
}
