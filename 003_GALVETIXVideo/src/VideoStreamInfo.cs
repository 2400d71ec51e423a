/*
 * Holds a video stream's source and destination sizes, its SDP text and a SyncList of available
 * VideoFormatInfo entries.
 */
using BelneLin.Common;
using System.Drawing;


namespace GALVETIX.Video
{
    public class VideoStreamInfo
    {
        public Size ResolutionSrc { get; set; }

        public Size ResolutionDst { get; set; }

        public SyncList<VideoFormatInfo> Formats { get; } = new SyncList<VideoFormatInfo>();

        public string Sdp { get; set; } = string.Empty;
    }
}
