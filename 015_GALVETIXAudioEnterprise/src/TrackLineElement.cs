using GALVETIX.Audio.Enterprise.Enginee.Info;
using GALVETIX.Time;
using System;
using System.Collections.Generic;
using System.IO;

namespace GALVETIX.Audio.Enterprise
{
    /// <summary>
    /// One channel's stretch inside a session, placed on the timeline of the whole recording.
    /// </summary>
    public class TrackLineElement
    {
        /// <summary>
        /// Player
        /// </summary>
        public AudioPlayerCore Player { get; }

        public TrackLineElement(AudioPlayerCore player)
        {
            Player = player;
            Frames = new List<AudioFrameDataInfo>();
        }

        /// <summary>
        /// Начало элемента TrackLine
        /// </summary>
        public DateTimeEx DateStart { get; set; }

        /// <summary>
        /// Конец элемента TrackLine
        /// </summary>
        public DateTimeEx DateEnd { get; set; }
        public TimeSpan IntervalStart { get; set; }
        public TimeSpan IntervalEnd { get; set; }
        /// <summary>
        /// Продолжительность элемента TrackLine
        /// </summary>
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Позиция для воспроизведения
        /// </summary>
        public TimeSpan StartPosition { get; set; }

        /// <summary>
        /// Id конала
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Канал UID
        /// </summary>
        public Guid ChannelUid { get; set; }

        /// <summary>
        /// Кадры данных канала
        /// </summary>
        public List<AudioFrameDataInfo> Frames { get; set; }

        /// <summary>
        /// Декодированный PCM звук канала
        /// </summary>
        public AudioDataInfo DecodedPcm { get; set; }

        /// <summary>
        /// Декодировать
        /// </summary>
        public void DecodeFrames()
        {
            // Recodes the channel's frames into the player's PcmCodec and joins them end to end.
            using (AudioRecoder recoder = new AudioRecoder(Player.PcmCodec))
            {
                using (var mem = new MemoryStream())
                {
                    foreach (var item in Frames)
                    {
                        byte[] pcm = recoder.Recode(item.Codec, item.Data);
                        // Frames the recoder returns null for are left out, not filled with
                        // silence. The PCM can then be shorter than Duration.
                        if (pcm != null)
                        {
                            mem.Write(pcm, 0, pcm.Length);
                        }
                    }

                    DecodedPcm = new AudioDataInfo(recoder.Codec, mem.ToArray());
                }
            }
        }
    }
}
