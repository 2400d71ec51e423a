/*
 * Holds recording options (audio on or off, a marquee text, whether to transcode and to which
 * container) and stores them as XML attributes on an element. Deserialize reads the same names
 * Serialize writes and uses each current value as the fallback, so a missing attribute keeps what
 * was there. The static helpers map a container enum or a codec to a file extension.
 */
using BelneLin.Common;
using System.Xml;


namespace GALVETIX.Video
{
    public class VideoRecordConfig
    {
        public bool RecordAudio { get; set; } = true;
        public const string C_DEFAULT_MARQUEE = "%NAME%";
        public string Marquee { get; set; } = C_DEFAULT_MARQUEE;

        public VideoRecordConfig()
        {
        }

        /// <summary>
        /// Copies all four settings from source, which must not be null.
        /// </summary>
        public VideoRecordConfig(VideoRecordConfig source)
        {
            RecordAudio = source.RecordAudio;
            UseTranscode = source.UseTranscode;
            VideoFormat = source.VideoFormat;
            Marquee = source.Marquee;
        }

        public bool UseTranscode { get; set; }

        public RecordVideoFormats VideoFormat { get; set; } = RecordVideoFormats.Mp4;

        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "RecordAudio", RecordAudio);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Marquee", Marquee);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Transcode", UseTranscode);
            // Format is written only while transcoding. Deserialize likewise reads it only when
            // Transcode is true, and otherwise VideoFormat keeps its previous value.
            if (UseTranscode)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Format", VideoFormat);
            }
        }

        public void Deserialize(XmlElement node)
        {
            RecordAudio = XmlHelper.TryGetAttributeBoolean(node, "RecordAudio", RecordAudio);
            Marquee = XmlHelper.GetAttributeValue(node, "Marquee", Marquee);
            UseTranscode = XmlHelper.TryGetAttributeBoolean(node, "Transcode", UseTranscode);
            if (UseTranscode)
            {
                VideoFormat = XmlHelper.TryGetAttributeEnum<RecordVideoFormats>(node, "Format", VideoFormat);
            }
        }

        public enum RecordVideoFormats
        {
            Mp4,
            Webm,
            Ogg
        };

        public static string GetFileExtension(RecordVideoFormats format)
        {
            switch (format)
            {
                case VideoRecordConfig.RecordVideoFormats.Mp4:
                    return "mp4";
                case VideoRecordConfig.RecordVideoFormats.Webm:
                    return "webm";
                case VideoRecordConfig.RecordVideoFormats.Ogg:
                    return "ogg";
                default:
                    // Any value outside the three members, such as a cast integer, falls back to
                    // "mp4".
                    return "mp4";
            }
        }

        public static string GetFileExtension(VideoCodecInfo codec)
        {
            // A null codec switches on 0 and, like any unknown id, gets "mp4"; VP8 maps to "webm".
            switch (codec != null ? codec.Id : 0)
            {
                case VideoCodecInfo.C_H264_CODEC:
                    return "mp4";
                case VideoCodecInfo.C_VP8_CODEC:
                    return "webm";
                default:
                    return "mp4";
            }
        }
    }
}
