using System.Collections.Generic;
using System.Drawing;

namespace GALVETIX.Video
{
    /// <summary>
    /// Options of an outgoing or displayed stream. Zero values mean "not set": Scale is a percentage,
    /// MaxResolution the longest side in pixels. Advanced holds extra libVLC options (key, value;
    /// an empty value is a flag).
    /// </summary>
    public class VideoStreamConfig
    {
        public VideoStreamConfig()
        {
        }

        /// <summary>
        /// Advanced and Format are copied too, since VideoController changes them on its copy.
        /// </summary>
        public VideoStreamConfig(VideoStreamConfig source)
        {
            Advanced = new List<KeyValuePair<string, string>>(source.Advanced);
            BaseSize = source.BaseSize;
            Bitrate = source.Bitrate;
            DoMirror = source.DoMirror;
            if (source.Format != null)
            {
                Format = new VideoFormatInfo();
                Format.Update(source.Format);
            }
            Framerate = source.Framerate;
            MaxResolution = source.MaxResolution;
            Scale = source.Scale;
        }

        public List<KeyValuePair<string, string>> Advanced { get; set; } = new List<KeyValuePair<string, string>>();
        public Size BaseSize { get; set; } = Size.Empty;
        public int Bitrate { get; set; }
        public bool DoMirror { get; set; }
        public VideoFormatInfo Format { get; set; }
        public int Framerate { get; set; }
        public int MaxResolution { get; set; }
        public int Scale { get; set; }
    }
}
