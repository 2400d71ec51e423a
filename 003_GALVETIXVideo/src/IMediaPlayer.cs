using System;
using System.Drawing;

namespace GALVETIX.Video
{
    /// <summary>
    /// A player made by VideoController.CreateMediaPlayer; the handle that every VideoController
    /// call takes.
    /// </summary>
    public interface IMediaPlayer
    {
        IntPtr Hwnd { get; set; }
        IntPtr NativeReference { get; }
        bool IsPlaying { get; }
        bool Mute { get; set; }
        int Volume { get; set; }
        string Uri { get; }
        string AudioPlayerName { get; set; }
        Size OriginalVideoSize { get; }
        Size VideoSize { get; }
        event EventHandler<EventArgs> Playing;
        event EventHandler<EventArgs> Stopped;
    }
}
