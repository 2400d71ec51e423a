/*
 * Holds parsed Ogg container state: OggPageInfo keeps one page's header fields, lacing table and
 * packet data, while OggStreamInfo tracks one logical stream by serial number with its current
 * page, codec, metadata and offsets.
 */
using GALVETIX.Audio.Enterprise.Enginee.Info;
using GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Channel;
using GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Session;
using System;
using System.Collections.Generic;


namespace GALVETIX.Audio.Enterprise.Enginee.Ogg
{
    // Описание логического потока в контейнере OGG
    internal class OggStreamInfo
    {
        public int SerialNo { get; set; } = 0;
        public OggPageInfo Page { get; set; } = null;
        public AudioCodecInfo Codec { get; set; } = AudioCodecInfo.Opus;
        public List<KeyValuePair<string, string>> Metadata { get; set; } = new List<KeyValuePair<string, string>>();
        public long Offset { get; set; } = 0;
        public long FirstPageOffset { get; set; } = 0;
        public long GranulePosition { get; set; } = 0;
        public List<KeyValuePair<Int64, Int64>> PageIndex { get; set; } = new List<KeyValuePair<long, long>>();
    }

    // Вспомогательный класс описания страницы с контейнером потока
    internal class OggPageInfo
    {
        /// <summary>
        /// These are the Ogg header type bits, so one page may carry several at once.
        /// </summary>
        [Flags]
        public enum PageFlags : byte
        {
            Continue = 1,
            BoS = 2,
            EoS = 4
        }

        public PageFlags Flags { get; set; } = 0;
        /// <summary>
        /// -1 is the Ogg value for a page on which no packet ends.
        /// </summary>
        public long GranulePosition { get; set; } = -1;
        public int SerialNo { get; set; } = 0;
        public int SeqNo { get; set; } = 0;
        public int SegmentCount { get; set; } = 0;
        /// <summary>
        /// Sized 255 because the Ogg segment count is one byte; only the first SegmentCount entries
        /// hold lacing values.
        /// </summary>
        public byte[] Segments { get; } = new byte[0xFF];

        /// <summary>
        /// 255 segments of at most 255 bytes each gives the largest Ogg page body.
        /// </summary>
        public const int C_MAX_DATA_LENGTH = 65025;
        public List<byte[]> Data { get; } = new List<byte[]>();
        public long Offset { get; set; }
    }
}
