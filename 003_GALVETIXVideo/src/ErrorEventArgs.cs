using System;

namespace GALVETIX.Video
{
    /// <summary>
    /// An error message logged by libVLC (VideoController.Error).
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
