using System;
using System.Drawing;
using System.Linq;
using Xunit;

namespace GALVETIX.Video.Tests
{
    public class FormatInfoTests
    {
        [Fact]
        public void FormatRoundTripsThroughTextAndSkipsWhatItCannotRead()
        {
            var format = new VideoFormatInfo { Chroma = "I420", Resolution = new Size(640, 480), Aspect = new Size(4, 3), Framerate = 25 };
            Assert.Equal("chroma=I420,size=640x480,aspect=4:3,fps=25", format.SerializeToString());
            Assert.Equal("640x480 4:3 25 fps I420", format.ToString());
            Assert.Equal(format, VideoFormatInfo.DeserializeFromString(format.SerializeToString()));

            var partial = VideoFormatInfo.DeserializeFromString("SIZE=320X240,fps=x,=5,aspect");
            Assert.Equal(new Size(320, 240), partial.Resolution);
            Assert.Equal(0, partial.Framerate);
            Assert.Equal(Size.Empty, partial.Aspect);
            Assert.Null(VideoFormatInfo.DeserializeFromString(" "));
            Assert.True(new VideoFormatInfo().IsEmpty);
        }

        [Fact]
        public void FormatsSortBestFirst()
        {
            var small = new VideoFormatInfo { Resolution = new Size(320, 240), Framerate = 30, Chroma = "YUY2" };
            var slow = new VideoFormatInfo { Resolution = new Size(640, 480), Framerate = 15, Chroma = "YUY2" };
            var fast = new VideoFormatInfo { Resolution = new Size(640, 480), Framerate = 30, Chroma = "YUY2" };
            var sorted = new[] { small, slow, fast }.OrderBy(f => f).ToArray();
            Assert.Equal(new[] { fast, slow, small }, sorted);
        }

        [Fact]
        public void CodecsDescribeThemselvesForVlcAndSip()
        {
            Assert.Same(VideoCodecInfo.H264, VideoCodecInfo.GetCodec(98));
            Assert.Null(VideoCodecInfo.GetCodec(0));
            Assert.Null(VideoCodecInfo.GetCodec(5));
            Assert.Equal(99, VideoCodecInfo.VP8.PayloadType);
            Assert.Equal("VP80", VideoCodecInfo.VP8.VlcName);
            Assert.Equal("H264", VideoCodecInfo.H264.VlcName);
            Assert.Equal("VP8/90000", VideoCodecInfo.VP8.FullSipName);
            Assert.Equal("packetization-mode=1;profile-level-id=42c01f", VideoCodecInfo.H264.Format);
            Assert.Equal(string.Empty, VideoCodecInfo.VP8.Format);
            Assert.Equal(TimeSpan.FromMilliseconds(100), VideoCodecInfo.H264.GetTimestampTime(9000));
            Assert.Equal(TimeSpan.Zero, VideoCodecInfo.H264.GetTimestampTime(89));
            Assert.Equal(new[] { VideoCodecInfo.VP8 }, VideoCodecInfo.SipCodecs.ToArray());
            Assert.Equal(2, VideoCodecInfo.AllCodecs.Count());
        }
    }
}
