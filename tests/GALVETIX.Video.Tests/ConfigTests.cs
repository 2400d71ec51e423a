using System.Xml;
using Xunit;

namespace GALVETIX.Video.Tests
{
    public class ConfigTests
    {
        static XmlElement NewElement()
        {
            var doc = new XmlDocument();
            return (XmlElement)doc.AppendChild(doc.CreateElement("Video"));
        }

        [Fact]
        public void RecordConfigRoundTripsThroughXmlAndKeepsTheFormatOnlyWhenTranscoding()
        {
            var element = NewElement();
            new VideoRecordConfig { RecordAudio = false, Marquee = "Gate 2", UseTranscode = true, VideoFormat = VideoRecordConfig.RecordVideoFormats.Webm }.Serialize(element);
            var read = new VideoRecordConfig();
            read.Deserialize(element);
            Assert.False(read.RecordAudio);
            Assert.Equal("Gate 2", read.Marquee);
            Assert.True(read.UseTranscode);
            Assert.Equal(VideoRecordConfig.RecordVideoFormats.Webm, read.VideoFormat);

            element = NewElement();
            new VideoRecordConfig { VideoFormat = VideoRecordConfig.RecordVideoFormats.Ogg }.Serialize(element);
            Assert.False(element.HasAttribute("Format"));
            read.Deserialize(element);
            Assert.False(read.UseTranscode);
            Assert.Equal(VideoRecordConfig.RecordVideoFormats.Webm, read.VideoFormat);
        }

        [Fact]
        public void FileExtensionFollowsTheFormatOrCodec()
        {
            Assert.Equal("ogg", VideoRecordConfig.GetFileExtension(VideoRecordConfig.RecordVideoFormats.Ogg));
            Assert.Equal("mp4", VideoRecordConfig.GetFileExtension((VideoRecordConfig.RecordVideoFormats)7));
            Assert.Equal("webm", VideoRecordConfig.GetFileExtension(VideoCodecInfo.VP8));
            Assert.Equal("mp4", VideoRecordConfig.GetFileExtension((VideoCodecInfo)null));
        }

        [Fact]
        public void SettingsKeepGpuAccelerationInXmlAndIgnoreABadValue()
        {
            var element = NewElement();
            Settings.UseGPUAcceletation = true;
            Settings.Serialize(element);
            Settings.UseGPUAcceletation = false;
            Settings.Deserialize(element);
            Assert.True(Settings.UseGPUAcceletation);

            element.SetAttribute("UseGPUAcceletation", "maybe");
            Settings.Deserialize(element);
            Assert.True(Settings.UseGPUAcceletation);
            Settings.UseGPUAcceletation = false;
        }
    }
}
