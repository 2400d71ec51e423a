/*
 * Describes the fixed set of video codecs, VP8 and H264. Each is built once in the static
 * constructor, and the private constructor stops any other code from creating more. Lookups by id
 * and the H264 and VP8 properties search that array, and the two properties cache what they find.
 * Derived properties give the names and SDP parameters used for VLC and SIP, and the SIP and
 * mobile lists offer VP8 alone.
 */
using System;
using System.Collections.Generic;


namespace GALVETIX.Video
{
    public class VideoCodecInfo
    {
        public const byte C_H264_CODEC = 98;
        public const byte C_VP8_CODEC = 99;

        private byte m_id;
        private string m_name;

        private VideoCodecInfo(byte id, string name)
        {
            m_id = id;
            m_name = name;
        }

        public byte Id
        {
            get
            {
                return m_id;
            }
        }

        /// <summary>
        /// The codec id doubles as the RTP payload type number.
        /// </summary>
        public byte PayloadType
        {
            get
            {
                return Id;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public string VlcName
        {
            get
            {
                // VP8 maps to "VP80"; every other codec uses its upper-cased name, so H264 gives
                // "H264".
                if (m_id == C_VP8_CODEC)
                    return "VP80";
                return Name.ToUpperInvariant();
            }
        }

        public bool IsCompatible(VideoCodecInfo other)
        {
            // Codecs match on id alone; other must not be null.
            return m_id == other.m_id;
        }

        public string FullName
        {
            get
            {
                return m_name;
            }
        }

        public string FullSipName
        {
            get
            {
                // Only the two known codecs get the /90000 clock-rate suffix, so "VP8" becomes
                // "VP8/90000".
                switch (m_id)
                {
                    case C_H264_CODEC:
                    case C_VP8_CODEC:
                        return m_name + "/90000";
                    default:
                        return m_name;
                }
            }
        }

        public string ShortName
        {
            get
            {
                return Name;
            }
        }

        public string Format
        {
            get
            {
                if (Id == C_H264_CODEC)
                    return "packetization-mode=1;profile-level-id=42c01f";
                else
                    return String.Empty;
            }
        }

        public TimeSpan GetTimestampTime(int timestampInterval)
        {
            // At the 90000 Hz clock, 90 ticks make one millisecond. Integer division truncates, so
            // 4500 gives 50 ms and 100 gives 1 ms.
            return TimeSpan.FromMilliseconds(timestampInterval / 90);
        }

        public override string ToString()
        {
            return FullName;
        }

        static VideoCodecInfo()
        {
            m_codecs = new[]
            {
                new VideoCodecInfo(C_VP8_CODEC, "VP8"),
                // support H264
                new VideoCodecInfo(C_H264_CODEC, "H264")
            };
        }

        static VideoCodecInfo m_codecH264;
        public static VideoCodecInfo H264
        {
            get
            {
                // The search runs once and the assignment stores its result, so later reads skip
                // the search.
                return m_codecH264 = m_codecH264 ?? Array.Find(m_codecs, item => item.Id == C_H264_CODEC);
            }
        }

        static VideoCodecInfo m_codecVP8;
        public static VideoCodecInfo VP8
        {
            get
            {
                return m_codecVP8 = m_codecVP8 ?? Array.Find(m_codecs, item => item.Id == C_VP8_CODEC);
            }
        }

        static VideoCodecInfo[] m_codecs;
        public static IEnumerable<VideoCodecInfo> AllCodecs
        {
            get
            {
                foreach (var codec in m_codecs)
                    yield return codec;
            }
        }

        public static IEnumerable<VideoCodecInfo> SipCodecs
        {
            get
            {
                // Only VP8 is offered here, although H264 is in AllCodecs.
                yield return VP8;
            }
        }

        public static IEnumerable<VideoCodecInfo> MobileCodecs
        {
            get
            {
                yield return VP8;
            }
        }

        public static VideoCodecInfo DefaultMobileCodec
        {
            get
            {
                return VP8;
            }
        }

        public static VideoCodecInfo GetCodec(byte codecId)
        {
            // Id 0 returns null at once, and any id not in the array also yields null from
            // Array.Find.
            if (codecId == 0)
                return null;
            return Array.Find(m_codecs, item => item.Id == codecId);
        }
    }
}
