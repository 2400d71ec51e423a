/*
 * Translates a video stream management request into event arguments. It copies the session id and
 * then, depending on the request action, either a video quality or a camera choice.
 */
using System;
using CylaVan.Objects.Commands.Video;
using CylaVan.Objects.Voice;

namespace CylaVan.Objects.Event_args
{
    public class ManageVideoStreamEventArgs : EventArgs
    {
        public ManageVideoStreamEventArgs(ManageVideoStreamRequest request)
        {
            SessionId = request.SessionId;
            // Any other request action leaves Action at Unknown, and both VideoQuality and Camera
            // at their defaults.
            switch (request.Action)
            {
                case ManageVideoStreamRequest.Actions.Quality:
                    Action = Actions.VideoQuality;
                    VideoQuality = request.VideoQuality;
                    break;
                case ManageVideoStreamRequest.Actions.Camera:
                    Action = Actions.Camera;
                    Camera = request.Camera;
                    break;
            }
        }

        public Guid SessionId { get; } = Guid.Empty;

        public Actions Action { get; }

        public enum Actions : byte {
            Unknown, 
            VideoQuality, 
            Camera
        }

        public VideoQualities VideoQuality { get; }

        public CameraInfo Camera { get; }
    }
}
