using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace GALVETIX.Video.Tests
{
    /// <summary>
    /// Runs Debian's libVLC (libvlc5, libvlc-dev, vlc-plugin-base) on a small PNG made here.
    /// </summary>
    public class VideoControllerTests
    {
        static VideoControllerTests()
        {
            // libVLC writes its log to stderr where nothing reads it; keep it quiet.
            Environment.SetEnvironmentVariable("VLC_VERBOSE", "-1");
        }

        static string MakeImage()
        {
            var png = Path.Combine(Path.GetTempPath(), "galvetix-video-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new Bitmap(64, 48))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.Clear(Color.Red);
                bitmap.Save(png);
            }
            return new Uri(png).AbsoluteUri;
        }

        static bool WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
                Thread.Sleep(20);
            return condition();
        }

        class LogRecorder : GALVETIX.Logger.ILogger
        {
            public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
            public GALVETIX.Logger.LogSeverity LoggingLevel { get; set; }
            public void WriteLog(Exception ex) { }
            public void WriteLog(GALVETIX.Logger.LogSeverity severity, string message) { lock (Messages) Messages.Add(message); }
        }

        [Fact]
        public void InitializeCreatesPlayersAndUninitializeDisposesThem()
        {
            VideoController.Initialize();
            Assert.True(VideoController.IsInitialized);
            var player = VideoController.CreateMediaPlayer();
            IMediaPlayer disposed = null;
            int changed = 0;
            EventHandler<MediaPlayerEventArgs> onDispose = (s, e) => disposed = e.MediaPlayer;
            EventHandler onChanged = (s, e) => changed++;
            VideoController.MediaPlayerDispose += onDispose;
            VideoController.InitializeChanged += onChanged;
            VideoController.Uninitialize();
            VideoController.MediaPlayerDispose -= onDispose;
            VideoController.InitializeChanged -= onChanged;

            Assert.False(VideoController.IsInitialized);
            Assert.Same(player, disposed);
            Assert.Equal(1, changed);
            Assert.Null(VideoController.CreateMediaPlayer());
        }

        [Fact]
        public void PlayRestartsAStreamThatStopsByItselfButNotOneStoppedByTheUser()
        {
            VideoController.Initialize();
            var player = VideoController.CreateMediaPlayer();
            var uri = MakeImage();
            int playing = 0;
            player.Playing += (s, e) => Interlocked.Increment(ref playing);

            VideoController.Play(player, uri, "user", "secret", Protocol.Tcp);
            Assert.True(WaitFor(() => player.IsPlaying));
            Assert.Same(player, VideoController.FindMediaItemByUri(uri));
            Assert.Equal(new Size(64, 48), player.VideoSize);

            // A stop that does not come through VideoController: the same URI is played again.
            ((LibVLCSharp.Shared.MediaPlayer)player).Stop();
            Assert.True(WaitFor(() => playing == 2 && player.IsPlaying));

            VideoController.Stop(player);
            Thread.Sleep(500);
            Assert.False(player.IsPlaying);
            Assert.Equal(2, playing);
            VideoController.DeleteMediaPlayer(player);
            Assert.Null(VideoController.FindMediaItemByUri(uri));
            File.Delete(new Uri(uri).LocalPath);
        }

        [Fact]
        public void RecordTranscodesTheStreamIntoAnMp4File()
        {
            VideoController.Initialize();
            var player = VideoController.CreateMediaPlayer();
            var file = Path.Combine(Path.GetTempPath(), "galvetix video " + Guid.NewGuid().ToString("N") + ".mp4");
            var config = new VideoRecordConfig { UseTranscode = true, RecordAudio = false, Marquee = "Camera 1, gate" };

            var uri = MakeImage();
            var log = new LogRecorder();
            GALVETIX.Logger.Settings.RegisterExtendedLogger(log);
            VideoController.Record(player, uri, "user", "secret", Protocol.Udp, config, file);
            GALVETIX.Logger.Settings.UnregisterExtendedLogger(log);
            Assert.True(WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 1000));
            VideoController.Stop(player);
            VideoController.DeleteMediaPlayer(player);
            // The record is logged, but not the stream password.
            Assert.Contains(log.Messages, m => m.StartsWith("RECORD ") && m.Contains(":rtsp-user=user"));
            Assert.DoesNotContain(log.Messages, m => m.Contains("secret"));

            var text = Encoding.ASCII.GetString(File.ReadAllBytes(file));
            File.Delete(file);
            File.Delete(new Uri(uri).LocalPath);
            Assert.Equal("ftyp", text.Substring(4, 4));
            Assert.Contains("moov", text);
            Assert.Contains("avc1", text);
        }
    }
}
