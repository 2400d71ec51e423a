/*
 * Records audio sessions into an Ogg stream. Open wraps the target stream in a writer, and
 * OpenSession then picks the stream codec, builds the metadata and starts the Ogg stream, so
 * OpenSession needs Open to have run first. WriteFrame either copies a single compatible payload
 * straight through, or decodes every channel to one PCM rate, mixes the channels and encodes the
 * mix. The per-channel decoders, the encoder and the resampler live across frames and are rebuilt
 * only when the codec they need changes. CloseSession ends the Ogg stream, and Close also frees
 * the codec objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using GALVETIX.Audio.Enterprise.Enginee.Info;
using GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Session;

namespace GALVETIX.Audio.Enterprise.Enginee.Ogg
{
    public class OggAudioWriter : IAudioWriter
    {
        #region Fields

        private BinaryWriter m_writer;
        /// <summary>
        /// Decoders keyed by the channel Id cast to Int32, so a channel's decoder state carries
        /// from frame to frame until its codec changes or the channel closes.
        /// </summary>
        private SortedList<Int32, AudioDecoder> m_decoders = new SortedList<Int32, AudioDecoder>();

        private AudioSessionInfo m_session;
        /// <summary>
        /// Codec, serial number and metadata of the current session's stream; null whenever no
        /// session is open.
        /// </summary>
        private OggStreamInfo m_stream;

        // ресэмплирование
        private AudioConverter m_resampler;

        // кодер
        private AudioEncoder m_encoder;

        #endregion

        #region IAudioWriter

        public void Dispose()
        {
            Close();
        }

        public AudioFileTypes FileType => AudioFileTypes.Ogg;
        public void Open(Stream stream)
        {
            m_writer = new BinaryWriter(stream);
        }

        /// <summary>
        /// The open session is closed first, so the stream is ended while the writer still exists.
        /// An error from closing the writer is held until the decoders, encoder and resampler have
        /// been freed, then rethrown with its original stack trace.
        /// </summary>
        public void Close()
        {
            if (m_session != null)
            {
                CloseSession(m_session);
            }

            Exception closeError = null;
            if (m_writer != null)
            {
                try { m_writer.Close(); } catch (Exception ex) { closeError = ex; }
                try { m_writer.Dispose(); } catch { }
                m_writer = null;
            }

            foreach (AudioDecoder decoder in m_decoders.Values)
            {
                decoder.Release();
            }

            m_decoders.Clear();

            if (m_encoder != null)
            {
                m_encoder.Release();
                m_encoder = null;
            }

            if (m_resampler != null)
            {
                m_resampler.Dispose();
                m_resampler = null;
            }

            if (closeError != null)
            {
                ExceptionDispatchInfo.Capture(closeError).Throw();
            }
        }

        /// <summary>
        /// Any session already open is closed first, so only one Ogg stream is written at a time.
        /// </summary>
        public void OpenSession(AudioSessionInfo session)
        {
            if (m_session != null)
            {
                CloseSession(m_session);
            }

            m_session = session;
            m_stream = new OggStreamInfo();

            // формат

            if (AudioFileHelper.GetStoreCodecs(FileType).Any(c => c.IsCompatible(AudioCodecInfo.StoreFile)))
            {
                // оригинальный формат
                m_stream.Codec = AudioCodecInfo.StoreFile;
            }
            else
            {
                // перевод в opus
                m_stream.Codec = AudioCodecInfo.Opus;
            }

            // метаданные

            m_stream.SerialNo = m_session.Id.GetHashCode(); // любой уникальный
            // Start time as local time with its UTC offset, in a fixed format string.
            m_stream.Metadata.Add(new KeyValuePair<string, string>("DATE", m_session.StartTime.ToString("yyyy-MM-dd\\THH:mm:sszzz")));

            foreach (SessionParameter param in m_session.Parameters)
            {
                switch (param.Id)
                {
                    case SessionParameters.SystemName:
                        m_stream.Metadata.Add(new KeyValuePair<string, string>("ALBUM", param.Value?.ToString() ?? String.Empty));
                        break;

                    case SessionParameters.Caption:
                        m_stream.Metadata.Add(new KeyValuePair<string, string>("TITLE", param.Value?.ToString() ?? String.Empty));
                        break;
                }
            }

            // Version tag written ahead of the NS_METADATA entries. Each of those entries holds
            // one session parameter, serialized and Base64-encoded by writeParameter.
            m_stream.Metadata.Add(new KeyValuePair<string, string>("NS_METADATA_VERSION", ((UInt16)3).ToString()));

            foreach (SessionParameter param in m_session.Parameters)
            {
                m_stream.Metadata.Add(new KeyValuePair<string, string>("NS_METADATA", writeParameter(param)));
            }

            OggEnginee.CreateStream(m_writer, m_stream);
        }

        /// <summary>
        /// Does nothing if there is no writer, or if the given object is not the current session
        /// itself (compared by reference, not by value).
        /// </summary>
        public void CloseSession(AudioSessionInfo session)
        {
            if (m_writer == null)
            {
                return;
            }

            if (!ReferenceEquals(m_session, session))
            {
                return;
            }

            if (m_session != null)
            {
                OggEnginee.CloseStream(m_writer, m_stream);
            }

            m_session = null;
            m_stream = null;
        }

        public void OpenChannel(AudioChannelInfo channel)
        {
            // ничего не делаем
        }

        /// <summary>
        /// Frees the channel's decoder and drops it, so a later channel with the same Id starts
        /// with a new decoder.
        /// </summary>
        public void CloseChannel(AudioChannelInfo channel)
        {
            AudioDecoder decoder;
            if (m_decoders.TryGetValue((Int32)channel.Id, out decoder))
            {
                decoder.Release();
                m_decoders.Remove((Int32)channel.Id);
            }
        }

        public void WriteFrame(AudioFrameInfo frame)
        {
            if (m_writer == null)
            {
                return;
            }

            if (m_session == null)
            {
                return;
            }

            // Stream position of the frame's end, counted in samples at the codec's logical rate.
            // For example, an offset of 1000 ms, a duration of 20 ms and a rate of 48000 give 1020
            // * 48000 / 1000 = 48960.
            Int64 pos = (Int64)((frame.Offset + frame.Duration).TotalMilliseconds * m_stream.Codec.SampleRateLogical / 1000);

            // Passthrough is used only when there is exactly one payload and its codec matches the
            // stream codec, so no decoding or re-encoding happens.
            if (frame.Data.Count == 1 && frame.Data[0].Codec.IsCompatible(m_stream.Codec))
            {
                OggEnginee.WriteStream(m_writer, m_stream, pos, frame.Data[0].Data);
                return;
            }

            Int32 sampleRate;

            // ищем любой Opus
            if (m_stream.Codec.IsOpus)
            {
                // For an Opus stream, the mix rate is the highest rate among the channels, with
                // each Opus input counted at the OpusWb rate. With no channels, it is the current
                // encoder's rate, or the OpusWb rate if no encoder exists yet.
                if (!frame.Data.Any())
                {
                    sampleRate = m_encoder?.Codec.SampleRate ?? AudioCodecInfo.OpusWb.SampleRate;
                }
                else
                {
                    sampleRate = frame.Data.Max(d => d.Codec.IsOpus ? AudioCodecInfo.OpusWb.SampleRate : d.Codec.SampleRate);
                }
            }
            else
            {
                sampleRate = m_stream.Codec.SampleRate;
            }

            AudioCodecInfo pcmCodec = AudioCodecInfo.GetBestPcmCodec(sampleRate);

            // Buffer for the mix, sized for the frame's duration at the chosen PCM rate. Each
            // decoded channel is mixed into it.
            Byte[] sum = new byte[pcmCodec.GetPcmFrameSize((Int32)frame.Duration.TotalMilliseconds)];

            foreach (AudioFrameDataInfo data in frame.Data)
            {
                Byte[] channel = decodeChannel(pcmCodec, data);
                AudioMixer.MixAudio(sum, channel);
            }

            AudioCodecInfo encoderCodec = m_stream.Codec;

            // Picks the Opus variant that suits the mix rate, so its encoder matches the PCM being
            // fed in.
            if (encoderCodec.IsOpus)
            {
                encoderCodec = AudioCodecInfo.GetBestOpusCodec(pcmCodec.SampleRate);
            }

            // The encoder is replaced when the needed codec Id changes, for example when the mix
            // rate changes between frames.
            if (m_encoder == null || m_encoder.Codec.Id != encoderCodec.Id)
            {
                if (m_encoder != null)
                {
                    m_encoder.Release();
                    m_encoder = null;
                }

                m_encoder = encoderCodec.GetEncoder();
            }

            Byte[] result = m_encoder.Encode(sum);

            // If encoding gives no bytes, the encoder is thrown away and the frame is not written.
            // The next frame builds a new encoder.
            if (result == null || result.Length == 0)
            {
                m_encoder.Dispose();
                m_encoder = null;
                return;
            }

            OggEnginee.WriteStream(m_writer, m_stream, pos, result);
        }

        #endregion

        #region Private Members

        //Байтовая запись объекта параметра
        private static String writeParameter(ParameterInfo param)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                param.Serialize(ms);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Returns the channel's audio as PCM at the rate of pcmCodec. Input already in that exact
        /// codec is returned as it is, without a copy.
        /// </summary>
        private Byte[] decodeChannel(AudioCodecInfo pcmCodec, AudioFrameDataInfo data)
        {
            AudioCodecInfo decoderCodec = data.Codec;

            if (decoderCodec.Id == pcmCodec.Id)
            {
                return data.Data;
            }

            if (decoderCodec.IsOpus)
            {
                decoderCodec = AudioCodecInfo.GetBestOpusCodec(pcmCodec.SampleRate);
            }

            AudioDecoder decoder;
            m_decoders.TryGetValue((Int32)data.Channel.Id, out decoder);

            // A cached decoder built for another codec is freed and removed before a matching one
            // is made.
            if (decoder != null && decoder.Codec.Id != decoderCodec.Id)
            {
                decoder.Release();
                decoder = null;
                m_decoders.Remove((Int32)data.Channel.Id);
            }

            if (decoder == null)
            {
                decoder = decoderCodec.GetDecoder();
                m_decoders[(Int32)data.Channel.Id] = decoder;
            }

            Byte[] pcm = decoder.Decode(data.Data);

            // If decoding gives nothing, the decoder is dropped and silence is returned instead.
            // Its length comes from the payload's own frame time, so the mix keeps its timing.
            if (pcm == null || pcm.Length == 0)
            {
                decoder.Dispose();
                m_decoders.Remove((Int32)data.Channel.Id);
                return new Byte[pcmCodec.GetPcmFrameSize((Int32)decoderCodec.GetFrameTime(data.Data).TotalMilliseconds)];
            }

            if (decoderCodec.SampleRate != pcmCodec.SampleRate)
            {
                if (m_resampler == null)
                {
                    m_resampler = new AudioConverter();
                }

                // The resampler is made once on first need and then reused. The call passes a
                // channel count of 1.
                pcm = m_resampler.Resample(decoderCodec.SampleRate, pcmCodec.SampleRate, 1, pcm);
            }

            return pcm;
        }

        #endregion
    }
}
