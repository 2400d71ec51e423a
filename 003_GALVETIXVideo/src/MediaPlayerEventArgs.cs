using System;

namespace GALVETIX.Video
{
    public class MediaPlayerEventArgs : EventArgs
    {
        public MediaPlayerEventArgs(IMediaPlayer mediaPlayer)
        {
            MediaPlayer = mediaPlayer;
        }

        public IMediaPlayer MediaPlayer { get; }
    }
}
