/*
 * Wraps a LibVLCSharp MediaPlayer behind IMediaPlayer and forwards the interface's handle, volume,
 * mute, playing state and events to the base player. PlayMedia records the URI and starts
 * playback. StopMedia stops the player only if it was started and not disposed, and clears any
 * overridden video size; the two methods share the stopped flag. VideoSize prefers an explicitly
 * set size and otherwise reads the first video track of the current media.
 */
using LibVLCSharp.Shared;
using System;
using System.Drawing;

namespace GALVETIX.Video
{
    internal class MediaPlayerImpl : MediaPlayer, IMediaPlayer
    {
        public string Uri { get; private set; } = string.Empty;

        private string m_audioPlayerName = string.Empty;
        private Size m_originalVideoSize = System.Drawing.Size.Empty;
        private Size m_videoSize = System.Drawing.Size.Empty;
        /// <summary>
        /// True until PlayMedia runs and again after StopMedia; it keeps StopMedia from calling
        /// Stop on a player that was never started.
        /// </summary>
        private bool m_stopped = true;

        public MediaPlayerImpl(LibVLC libVLC) : base(libVLC)
        {
            EnableMouseInput = false;
            EnableKeyInput = false;
            Playing += player_Playing;
        }

        /// <summary>
        /// Turns mouse and key input off again each time playback starts, so they stay off for
        /// every media played, not only right after construction.
        /// </summary>
        void player_Playing(object sender, EventArgs e)
        {
            EnableMouseInput = false;
            EnableKeyInput = false;
        }

        public string AudioPlayerName
        {
            get
            {
                return m_audioPlayerName;
            }
            // Each assignment goes straight to SetAudioOutput, so setting the same name twice
            // applies it twice.
            set
            {
                m_audioPlayerName = value;
                SetAudioOutput(m_audioPlayerName);
            }
        }

        public Size OriginalVideoSize
        {
            get
            {
                return m_originalVideoSize;
            }
            set
            {
                m_originalVideoSize = value;
            }
        }

        public Size VideoSize
        {
            get
            {
                // A non-zero override wins. Size.Empty is 0x0, so setting VideoSize to 0x0 means
                // use the track size. Example: with no override and tracks [audio, video
                // 1280x720], the result is 1280x720; no media or no video track gives Size.Empty.
                if (m_videoSize != System.Drawing.Size.Empty)
                    return m_videoSize;
                if (Media?.Tracks?.Length > 0)
                {
                    for (int i = 0; i < Media.Tracks.Length; i++)
                    {
                        if (Media.Tracks[i].TrackType == TrackType.Video)
                        {
                            return new Size((int)Media.Tracks[i].Data.Video.Width, (int)Media.Tracks[i].Data.Video.Height);
                        }
                    }

                }
                return System.Drawing.Size.Empty;
            }
            set
            {
                m_videoSize = value;
            }
        }

        public void PlayMedia(string uri, Media media)
        {
            Uri = uri;
            Play(media);
            // Cleared only after Play returns, so StopMedia calls Stop from then on.
            m_stopped = false;
        }

        public void StopMedia()
        {
            if (!m_stopped && !IsDisposed)
                Stop();
            m_stopped = true;
            // Reset even when Stop was skipped, so the next media reports its own track size
            // rather than an old override; OriginalVideoSize is not reset.
            m_videoSize = System.Drawing.Size.Empty;
        }

        IntPtr IMediaPlayer.Hwnd
        {
            get { return Hwnd; }
            set { Hwnd = value; }
        }

        IntPtr IMediaPlayer.NativeReference
        {
            get { return NativeReference; }
        }

        bool IMediaPlayer.IsPlaying
        {
            get { return IsPlaying; }
        }

        bool IMediaPlayer.Mute
        {
            get { return Mute; }
            set { Mute = value; }
        }

        int IMediaPlayer.Volume
        {
            get { return Volume; }
            set { Volume = value; }
        }

        event EventHandler<EventArgs> IMediaPlayer.Playing
        {
            add { Playing += value; }
            remove { Playing -= value; }
        }

        event EventHandler<EventArgs> IMediaPlayer.Stopped
        {
            add { Stopped += value; }
            remove { Stopped -= value; }
        }
    }
}
