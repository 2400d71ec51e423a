using GALVETIX.Audio;
using GALVETIX.Audio.Enterprise.Enginee;
using GALVETIX.Audio.Enterprise.Enginee.Info;
using GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Channel;
using GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Session;
using GALVETIX.Lock;
using BelneLin.AsyncQueue;
using BelneLin.Network.Audio;
using GALVETIX.Time;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace CylaVan.Objects.Voice
{
	/// <summary>
	/// Turns calls from capture threads into commands on one queue, so all session and channel
	/// state past the public methods is changed only by the queue handler. Every command carries
	/// the stopwatch time read when the call came in, before any lock is taken, so the file
	/// timeline follows arrival order, not processing time.
	/// </summary>
	public class QueuedAudioWriter
	{
		// Длительность 1 фрейма = 60 мс
		private static readonly TimeSpan C_FRAME_DURATION = TimeSpan.FromMilliseconds(60);
		// Длительность пакета VoIP = 120 мс
		private static readonly TimeSpan C_PACKET_DURATION = TimeSpan.FromMilliseconds(120);
		// Длительность, по прошествии которой необходимо проверить окончательную запись
		private static readonly TimeSpan C_WRITE_DURATION = TimeSpan.FromMilliseconds(240);

		/// <summary>
		/// Команды записи
		/// </summary>
		private enum VoiceWriteCommands
		{
			Open
			,
			OpenChannel
			,
			WriteChannel
			,
			CloseChannel
			,
			Close
		}

		/// <summary>
		/// Данные записи
		/// </summary>
		private class VoiceWriteInfo
		{
			private TransmitAudioSessionInfo m_info;
			private TransmitAudioChannelInfo m_channel;
			private VoiceWriteCommands m_command;
			private IRTPPacket m_packet;
			private TimeSpan m_duration;

			public VoiceWriteInfo(TransmitAudioSessionInfo info, TransmitAudioChannelInfo channel, VoiceWriteCommands command, IRTPPacket packet, TimeSpan duration)
			{
				m_info = info;
				m_channel = channel;
				m_command = command;
				m_packet = packet;
				m_duration = duration;
			}

			/// <summary>
			/// Выполнение команды записи
			/// </summary>
			public void Process()
			{
				switch (m_command)
				{
					// If opening the file fails, Writer stays null and any partial file is
					// deleted. Later frame writes then return early while channel timing still
					// advances.
					case VoiceWriteCommands.Open:
						createSessionInfo(m_info);
						try
						{
							// Открытие устройства записи
							m_info.Writer = AudioFileHelper.OpenWriter(m_info.FileName);
							m_info.Writer.OpenSession(m_info.SessionInfo);
						}
						catch
						{
							if (m_info.Writer != null)
							{
								m_info.Writer.Dispose();
								m_info.Writer = null;
							}
							if (File.Exists(m_info.FileName))
								try { File.Delete(m_info.FileName); }
								catch { }
						}
						break;

					case VoiceWriteCommands.OpenChannel:
						// The channel's timeline starts at the time the open call arrived, so the
						// whole-session offset is kept.
						m_channel.TimeStartOffset = m_duration;
						m_channel.TimeDuration = TimeSpan.Zero;
						m_channel.IsActive = true;
						createChannelInfo(m_info, m_channel);
						m_info.Channels.Add(m_channel);
						break;

					case VoiceWriteCommands.CloseChannel:
						if (m_channel.IsActive)
						{
							// The channel is padded with silence up to the close time, so its
							// length matches the time it was open, to the next 60 ms step past
							// that time.
							while (m_channel.TimeStartOffset + m_channel.TimeDuration < m_duration)
								writeSilence(m_info, m_channel);
						}
						m_channel.IsActive = false;
						updateChannelInfo(m_channel);
						break;

					case VoiceWriteCommands.WriteChannel:
						try
						{
							// Packets queued after the channel's CloseChannel command are dropped
							// here.
							if (!m_channel.IsActive)
								break;
							// A gap of at least one packet length (120 ms) before this packet is
							// filled with 60 ms silence frames. For example, with the channel
							// written up to 300 ms and the packet at 500 ms, the gaps are 200,
							// then 140, then 80 ms. That gives two silence frames, to 420 ms, and
							// smaller gaps are left as jitter.
							while (m_duration - (m_channel.TimeStartOffset + m_channel.TimeDuration) >= C_PACKET_DURATION)
								writeSilence(m_info, m_channel);
							// Packets go through the channel's AudioFrame before writing. Only
							// packets it releases are written, and packets with an unknown payload
							// type are skipped.
							m_channel.AudioFrame.AddPacket(m_packet, m_packet);
							foreach (IRTPPacket transmitPacket in m_channel.AudioFrame.GetPackets(false))
							{
								AudioCodecInfo codec = AudioCodecInfo.GetCodec(transmitPacket.PayloadType);
								if (codec == null)
									continue;
								writePacket(m_channel, codec, transmitPacket.Payload);
								m_channel.AudioExists = true;
							}

							// Session frames are emitted only while they lag at least 240 ms
							// behind the newest packet, so late packets can still reach their
							// channel buffer before the frame covering them is read. For example,
							// with LastWriteDuration at 0 and a packet at 300 ms, frames for 0 and
							// 60 are written, and the loop stops at 120 because 300 - 120 is less
							// than 240.
							while ((m_duration - m_info.LastWriteDuration) >= C_WRITE_DURATION)
								writeAudio(m_info);
						}
						catch { }
						try
						{
							AudioCodecInfo codecAudio = AudioCodecInfo.GetCodec(m_packet.PayloadType);
							new AudioFrameInfo(
								m_info.SessionInfo,
								m_duration,
								codecAudio.GetFrameTime(m_packet.Payload)
							)
							.Data.Add(
								new AudioFrameDataInfo(
									m_channel.ChannelInfo,
									codecAudio,
									m_packet.Payload
								)
							);
						}
						catch { }
						break;

					case VoiceWriteCommands.Close:
						try
						{
							// The session length is the close time. The frame loop below writes
							// frames until LastWriteDuration reaches it, in 60 ms steps.
							m_info.TimeDuration = m_duration;

							// При необходимости финализируются неоконченные каналы:
							// - дописываются тишиной
							// - закрываются каналы
							foreach (TransmitAudioChannelInfo channel in m_info.Channels)
							{
								// Channels still active at close are padded to the session end and
								// marked inactive, so writeAudio closes them in the last frames.
								if (channel.IsActive)
								{
									while (channel.TimeStartOffset + channel.TimeDuration < m_duration)
										writeSilence(m_info, channel);
									channel.IsActive = false;
								}
								updateChannelInfo(channel);
							}

							// Дописываем все доступные кадры
							while (m_info.LastWriteDuration < m_info.TimeDuration)
								writeAudio(m_info);

							updateSessionInfo(m_info);

							// Закрытие записи
							if (m_info.Writer != null)
							{
								try { m_info.Writer.CloseSession(m_info.SessionInfo); } catch { }
								try { m_info.Writer.Close(); } catch { }
								m_info.Writer = null;
							}
						}
						catch { }
						finally
						{
							// Освобождение временных ресурсов
							foreach (TransmitAudioChannelInfo channel in m_info.Channels)
							{
								try { channel.Dispose(); } catch { }
							}
						}
						break;
				}
			}

			/// <summary>
			/// Создание общей информации о сессии записи
			/// </summary>
			/// <param name="info">настройки записи</param>
			private void createSessionInfo(TransmitAudioSessionInfo info)
			{
				info.SessionInfo = new AudioSessionInfo();
				// All frames in the file are 60 ms. writeSilence, writeAudio and ReadNextFrame
				// rely on this same value.
				info.SessionInfo.FrameSizeMs = (ushort)C_FRAME_DURATION.TotalMilliseconds;
				info.SessionInfo.StartTime = info.Date;
				info.SessionInfo.Parameters.AddRange(info.Parameters);
			}
			
			/// <summary>
			/// Обновление общей информации о сессии записи
			/// </summary>
			/// <param name="info">настройки записи</param>
			private void updateSessionInfo(TransmitAudioSessionInfo info)
			{
				info.SessionInfo.Duration = info.TimeDuration;
			}

			/// <summary>
			/// Создание информации о канале
			/// </summary>
			/// <param name="info">настройки записи</param>
			/// <param name="channel">настройки канала записи</param>
			private void createChannelInfo(TransmitAudioSessionInfo info, TransmitAudioChannelInfo channel)
			{
				// Channel ids start at 1 and only grow within a session. A reopened channel number
				// gets a new id.
				channel.ChannelInfo = new AudioChannelInfo(info.SessionInfo, info.NextChannelId(), info.Codec);
				channel.ChannelInfo.StartDuration = channel.TimeStartOffset;
				channel.ChannelInfo.Parameters.AddRange(channel.Parameters);
			}
			
			/// <summary>
			/// Обновление информации о канале
			/// </summary>
			/// <param name="channel">настройки канала записи</param>
			private void updateChannelInfo(TransmitAudioChannelInfo channel)
			{
			}

			/// <summary>
			/// Запись пакета тишины на указанный канал
			/// </summary>
			/// <param name="info">настройки записи</param>
			/// <param name="channel">настройки канала записи</param>
			private void writeSilence(TransmitAudioSessionInfo info, TransmitAudioChannelInfo channel)
			{
				// Silence is raw PCM at the session codec's rate. It is turned into the target
				// codec only when the frame is built.
				AudioCodecInfo codec = AudioCodecInfo.GetBestPcmCodec(info.Codec.SampleRate);
				writePacket(channel, codec, new byte[codec.GetPcmFrameSize((int)C_FRAME_DURATION.TotalMilliseconds)]);
			}

			/// <summary>
			/// Запись пакета на указанный канал
			/// </summary>
			/// <param name="channel">настройки канала записи</param>
			/// <param name="codec">кодек записи</param>
			/// <param name="data">пакет данных кодека</param>
			private void writePacket(TransmitAudioChannelInfo channel, AudioCodecInfo codec, byte[] data)
			{
				// Запись пакета
				channel.WriteFrame(codec.Id, data);
				// Channel timing grows by the real length of each written piece, so jitter
				// decisions use the audio actually buffered.
				channel.TimeDuration += codec.GetFrameTime(data);
			}
            
			/// <summary>
            /// Запись завершённых фреймов в устройство записи
            /// </summary>
            /// <param name="info">настройки записи</param>
            private void writeAudio(TransmitAudioSessionInfo info)
			{
				if (info.Writer == null)
				{
					info.LastWriteDuration += C_FRAME_DURATION;
					return;
				}

				List<TransmitAudioChannelInfo> openChannels = new List<TransmitAudioChannelInfo>();
				List<TransmitAudioChannelInfo> actualChannels = new List<TransmitAudioChannelInfo>();
				List<TransmitAudioChannelInfo> closeChannels = new List<TransmitAudioChannelInfo>();

				foreach (TransmitAudioChannelInfo channel in info.Channels)
				{
					// Если запись завершилась, то она должна продлеваться тишиной
					// до длительности буфера записи, чтобы соответствие для записи
					// могло определиться
					if (channel.IsActive)
					{
						// An active channel is padded with silence to the end of the frame being
						// written, so ReadNextFrame has data for the whole 60 ms. Without this,
						// live channels would get silence made up inside ReadNextFrame instead of
						// queued frames.
						while (channel.TimeStartOffset + channel.TimeDuration < info.LastWriteDuration + C_FRAME_DURATION)
							writeSilence(info, channel);
					}

					// Определяем начало и длительность канала
					TimeSpan t1 = channel.TimeStartOffset;
					// An active channel has no end yet, so its end is put one hour past the
					// current frame. That always places it in the written set and never in the
					// closed set.
					TimeSpan t2 = channel.IsActive ? info.LastWriteDuration + TimeSpan.FromHours(1) : channel.TimeStartOffset + channel.TimeDuration;

					// Определяем какие каналы должны быть открыты в сессии
					if (t1 >= info.LastWriteDuration && t1 < info.LastWriteDuration + C_FRAME_DURATION)
						openChannels.Add(channel);
					// А какие должны быть в ней записаны
					if (t1 <= info.LastWriteDuration && t2 >= info.LastWriteDuration + C_FRAME_DURATION)
						actualChannels.Add(channel);
					// Какие должны быть закрыты в ней
					if (t2 > info.LastWriteDuration && t2 <= info.LastWriteDuration + C_FRAME_DURATION)
						closeChannels.Add(channel);
				}

				// Channels are opened before the frame and closed after it, so the writer always
				// knows a channel before it gets data for it.
				foreach (TransmitAudioChannelInfo channel in openChannels)
					m_info.Writer.OpenChannel(channel.ChannelInfo);

				// Создаём фрейм
				AudioFrameInfo frame = new AudioFrameInfo(
					info.SessionInfo,
					info.LastWriteDuration,
					C_FRAME_DURATION
				);
				foreach (TransmitAudioChannelInfo channel in actualChannels)
					frame.Data.Add(
						channel.ReadNextFrame(
							channel.ChannelInfo.Codec,
							(int)C_FRAME_DURATION.TotalMilliseconds
						)
					);
				m_info.Writer.WriteFrame(frame);

				foreach (TransmitAudioChannelInfo channel in closeChannels)
					m_info.Writer.CloseChannel(channel.ChannelInfo);

				// Отмечаем факт записи фрейма
				info.LastWriteDuration += C_FRAME_DURATION;
			}
		}

		/// <summary>
		/// Информация о сессии записи
		/// </summary>
		private class TransmitAudioSessionInfo
		{
			private AudioSessionInfo m_sessionInfo;
			/// <summary>
			/// Pre-increment makes the first id 1.
			/// </summary>
			private ushort m_nextChannelId = 0;
			private IAudioWriter m_writer;

			public TransmitAudioSessionInfo(List<SessionParameter> parameters, AudioCodecInfo codec)
			{
				Date = DateTimeEx.Now;
				Codec = codec;
				Parameters.AddRange(parameters);
			}

			public List<SessionParameter> Parameters { get; } = new List<SessionParameter>();
			public AudioCodecInfo Codec { get; }
			private string m_fileName = String.Empty;
			public string FileName
			{
				get { return m_fileName; }
				set { m_fileName = value; }
			}
			private DateTimeEx m_date = DateTimeEx.Now;
			public DateTimeEx Date
			{
				get { return m_date; }
				set { m_date = value; }
			}
			private TimeSpan m_timeDuration = TimeSpan.Zero;
			public TimeSpan TimeDuration
			{
				get { return m_timeDuration; }
				set { m_timeDuration = value; }
			}
			private List<TransmitAudioChannelInfo> m_channels = new List<TransmitAudioChannelInfo>();
			public List<TransmitAudioChannelInfo> Channels { get { return m_channels; } }
			public AudioSessionInfo SessionInfo
			{
				get { return m_sessionInfo; }
				set { m_sessionInfo = value; }
			}
			internal ushort NextChannelId()
			{
				return ++m_nextChannelId;
			}
			public IAudioWriter Writer
			{
				get { return m_writer; }
				set { m_writer = value; }
			}
			private TimeSpan m_lastWriteDuration = TimeSpan.Zero;
			public TimeSpan LastWriteDuration
			{
				get { return m_lastWriteDuration; }
				set { m_lastWriteDuration = value; }
			}
			/// <summary>
			/// Holds only channels that are open from the caller's view. This is the caller side of
			/// the channel list. Channels is the queue-side list and keeps closed channels until
			/// Close.
			/// </summary>
			private List<TransmitAudioChannelInfo> m_activeChannels = new List<TransmitAudioChannelInfo>();
			internal List<TransmitAudioChannelInfo> ActiveChannels { get { return m_activeChannels; } }
		}

		/// <summary>
		/// Информация о канале записи
		/// </summary>
		private class TransmitAudioChannelInfo : IDisposable
		{
			private AudioChannelInfo m_channelInfo;
			private bool m_isActive;
			private int m_channelNo;
			private bool m_audioExists;
			private AudioDecoder m_decoder;
			private AudioEncoder m_encoder;
			private AudioConverter m_resampler;
			private AudioCodecInfo m_pcmCodec;

			public TransmitAudioChannelInfo(int channelNo, List<ChannelParameter> parameters)
			{
				m_channelNo = channelNo;
				Parameters.AddRange(parameters);
			}

			public List<ChannelParameter> Parameters { get; } = new List<ChannelParameter>();
			private TimeSpan m_timeStartOffset = TimeSpan.Zero;
			public TimeSpan TimeStartOffset
			{
				get { return m_timeStartOffset; }
				set { m_timeStartOffset = value; }
			}
			private TimeSpan m_timeDuration = TimeSpan.Zero;
			public TimeSpan TimeDuration
			{
				get { return m_timeDuration; }
				set { m_timeDuration = value; }
			}
			public AudioChannelInfo ChannelInfo
			{
				get { return m_channelInfo; }
				set { m_channelInfo = value; }
			}
			public bool IsActive
			{
				get { return m_isActive; }
				set { m_isActive = value; }
			}
			public int ChannelNo
			{
				get { return m_channelNo; }
				set { m_channelNo = value; }
			}
			public bool AudioExists
			{
				get { return m_audioExists; }
				set { m_audioExists = value; }
			}
			private AudioFrame<IRTPPacket> m_audioFrame = new AudioFrame<IRTPPacket>();
			public AudioFrame<IRTPPacket> AudioFrame { get { return m_audioFrame; } }

			public void Dispose()
			{
				if (m_decoder != null)
				{
					try { m_decoder.Release(); }
					catch { }
					m_decoder = null;
				}
				if (m_encoder != null)
				{
					try { m_encoder.Release(); }
					catch { }
					m_encoder = null;
				}
				if (m_resampler != null)
				{
					try { m_resampler.Dispose(); }
					catch { }
					m_resampler = null;
				}
			}

			/// <summary>
			/// Pieces are stored in the codec they arrived in. They are converted only when
			/// ReadNextFrame builds a frame.
			/// </summary>
			public void WriteFrame(byte codecId, byte[] data)
			{
				if (m_innerList != null)
					m_innerList.Add(new KeyValuePair<byte, byte[]>(codecId, data));
			}

			// Внутренний буфер записи данных пакетов
			private List<KeyValuePair<byte, byte[]>> m_innerList = new List<KeyValuePair<byte, byte[]>>();
			/// <summary>
			/// Чтение следующего фрейма канала
			/// </summary>
			/// <param name="codec">кодек выходного фрейма</param>
			/// <param name="frameSizeMs">длительность фрейма в мс</param>
			/// <returns>данные фрейма</returns>
			internal AudioFrameDataInfo ReadNextFrame(AudioCodecInfo codec, int frameSizeMs)
			{
				// The PCM format defaults to the output codec's rate. For Opus output it is
				// changed per piece to follow the input rate.
				if (m_pcmCodec == null)
					m_pcmCodec = AudioCodecInfo.GetBestPcmCodec(codec.SampleRate);

				List<KeyValuePair<byte, byte[]>> resultList = new List<KeyValuePair<byte, byte[]>>(3);

				int durationMs = 0;
				while (durationMs < frameSizeMs)
				{
					if (m_innerList.Count == 0)
					{
						// Данных не хватает, дополняем тишиной
						byte[] silenceBuf = new byte[m_pcmCodec.GetFrameSize(frameSizeMs - durationMs)];
						resultList.Add(new KeyValuePair<byte, byte[]>(m_pcmCodec.Id, silenceBuf));
						durationMs = frameSizeMs;
					}
					else
					{
						// Получаем очередной пакет
						KeyValuePair<byte, byte[]> itemFrame = m_innerList[0];
						m_innerList.RemoveAt(0);
						// Определяем кодек пакета
						AudioCodecInfo codecItem = AudioCodecInfo.GetCodec(itemFrame.Key);
						// Определяем длительность пакета
						if (codec.IsOpus)
							m_pcmCodec = AudioCodecInfo.GetBestPcmCodec(codecItem.IsOpus ? AudioCodecInfo.OpusWb.SampleRate : codecItem.SampleRate);
						// Opus pieces are given the Opus variant for the current PCM rate, so
						// their length is worked out at that rate.
						if (codecItem.IsOpus)
							codecItem = AudioCodecInfo.GetBestOpusCodec(m_pcmCodec.SampleRate);
						byte[] itemPacket = itemFrame.Value;
						int itemDurationMs = (int)codecItem.GetFrameTime(itemPacket).TotalMilliseconds;
						// A piece that would run past the frame end is split. The first part
						// finishes this frame and the rest goes back to the front of the buffer
						// for the next frame.
						if ((durationMs + itemDurationMs) > frameSizeMs)
						{
							// Пакет длиннее, чем нужно и его необходимо порезать
							int tailSize;
							// Variable-length pieces cannot be cut at a byte offset, so they are
							// decoded to PCM first. The byte count for the first part then comes
							// from the PCM rate.
							if (codecItem.IsVariableLength)
							{
								// Кодек пакета является переменного размера, фрейм нужно декодировать,
								// разделить на два и перекодировать
								itemPacket = decodeFrame(codecItem, itemPacket);
								codecItem = AudioCodecInfo.GetBestPcmCodec(codecItem.SampleRate);
								tailSize = codecItem.GetFrameSize(frameSizeMs - durationMs);
							}
							else
							{
								// Пакет фиксированной длины. Вырезаем размер хвоста
								tailSize = codecItem.GetFrameSize(frameSizeMs - durationMs);
							}
							// Копируем первую головную часть пакета
							byte[] headPacket = new byte[tailSize];
							Buffer.BlockCopy(itemPacket, 0, headPacket, 0, headPacket.Length);
							// Копируем вторую хвостовую часть пакета
							byte[] tailPacket = new byte[itemPacket.Length - tailSize];
							Buffer.BlockCopy(itemPacket, tailSize, tailPacket, 0, tailPacket.Length);
							// Головную часть пакета упаковываем в результат
							resultList.Add(new KeyValuePair<byte, byte[]>(codecItem.Id, headPacket));
							// Хвостовую часть пакета упаковываем обратно в кеш
							m_innerList.Insert(0, new KeyValuePair<byte, byte[]>(codecItem.Id, tailPacket));
							// Все! Фрейм сформирован
							durationMs = frameSizeMs;
						}
						else
						{
							resultList.Add(itemFrame);
							durationMs += itemDurationMs;
						}
					}
				}

				// Формируем фрейм
				return createFrame(codec, frameSizeMs, resultList);
			}

			private AudioFrameDataInfo createFrame(AudioCodecInfo codec, int frameSizeMs, List<KeyValuePair<byte, byte[]>> frame)
			{
				// Проверяем, если необходимое число пакетов не получилось сформировать, 
				// добиваем тишиной
				if (frame.Count == 0)
					frame.Add(new KeyValuePair<byte, byte[]>(m_pcmCodec.Id, new byte[m_pcmCodec.GetFrameSize(frameSizeMs)]));

				// A single piece in a compatible codec is passed through without any decoding or
				// encoding.
				if (frame.Count == 1)
				{
					AudioCodecInfo frameCodec = AudioCodecInfo.GetCodec(frame[0].Key);
					if (frameCodec.IsCompatible(codec))
						return new AudioFrameDataInfo(m_channelInfo, codec, frame[0].Value);
				}

				// Variable-length output is built by decoding every piece to the working PCM rate,
				// joining them, and encoding once.
				if (codec.IsVariableLength)
				{
					// Пакет переменной длины, кодируем новый пакет
					using (MemoryStream pcmStream = new MemoryStream())
					{
						foreach (KeyValuePair<byte, byte[]> itemFrame in frame)
						{
							// Определяем кодек фрагмента
							AudioCodecInfo frameCodec = AudioCodecInfo.GetCodec(itemFrame.Key);
							if (frameCodec.IsOpus)
								frameCodec = AudioCodecInfo.GetBestOpusCodec(m_pcmCodec.SampleRate);
							// Декодируем фрагмент
							byte[] frameData = decodeFrame(frameCodec, itemFrame.Value);
							// При необходимости, ресемплим фрагмент
							if (frameCodec.SampleRate != m_pcmCodec.SampleRate)
								frameData = resampleFrame(frameData, frameCodec.SampleRate, m_pcmCodec.SampleRate);
							pcmStream.Write(frameData, 0, frameData.Length);
						}
						return new AudioFrameDataInfo(
							m_channelInfo,
							codec,
							encodeFrame(codec, m_pcmCodec, pcmStream.ToArray())
						);
					}
				}
				else
				{
					// Пакет фиксированной длины, перекодируем фрагменты и собираем пакет
					using (MemoryStream frameStream = new MemoryStream())
					{
						// Fixed-length output is joined piece by piece. Each piece not already in
						// the target codec is recoded on its own.
						foreach (KeyValuePair<byte, byte[]> itemFrame in frame)
						{
							byte[] frameData;
							if (itemFrame.Key != codec.Id)
								frameData = recodeFrame(AudioCodecInfo.GetCodec(itemFrame.Key), codec, itemFrame.Value);
							else
								frameData = itemFrame.Value;
							if (frameData != null)
								frameStream.Write(frameData, 0, frameData.Length);
						}
						return new AudioFrameDataInfo(m_channelInfo, codec, frameStream.ToArray());
					}
				}
			}

			/// <summary>
            /// Декодирование фрейма
            /// </summary>
            /// <param name="codec">кодек входного фрейма</param>
            /// <param name="data">данные входного фрейма</param>
            /// <returns>декодированный фрейм</returns>
            private byte[] decodeFrame(AudioCodecInfo codec, byte[] data)
			{
				// Проверка на совместимость декодеров
				if (m_decoder == null || m_decoder.Codec.Id != codec.Id)
				{
					// Открытие сессии декодера
					if (m_decoder != null)
						m_decoder.Release();
					m_decoder = codec.GetDecoder();
				}

				// Выполняем декодирование
				byte[] pcm = m_decoder.Decode(data);
				// A failed decode drops the decoder and returns PCM silence of the same length, so
				// frame timing stays intact.
				if (pcm == null || pcm.Length == 0)
				{
					// При ошибке кодирования освобождаем декодер и генерим тишину
					m_decoder.Dispose();
					m_decoder = null;
					return new byte[AudioCodecInfo.GetBestPcmCodec(codec.SampleRate).GetFrameSize((int)codec.GetFrameTime(data).TotalMilliseconds)];
				}
				return pcm;
			}

			/// <summary>
			/// Кодирование фрейма
			/// </summary>
			/// <param name="codec">кодек выходного фрейма</param>
			/// <param name="pcmCodec">кодек входных данных</param>
			/// <param name="data">данные входного фрейма</param>
			/// <returns>кодированный фрейм</returns>
			private byte[] encodeFrame(AudioCodecInfo codec, AudioCodecInfo pcmCodec, byte[] data)
			{
				// Opus is encoded at the PCM input's rate when there is a matching variant, so
				// resampling is avoided.
				if (codec.IsOpus)
					codec = AudioCodecInfo.GetBestOpusCodec(pcmCodec.SampleRate);

				// Выполняем ресемплинг входного фрейма
				if (codec.SampleRate != pcmCodec.SampleRate)
					data = resampleFrame(data, pcmCodec.SampleRate, codec.SampleRate);

				// Проверка на совместимость энкодеров
				if (m_encoder == null || m_encoder.Codec.Id != codec.Id)
				{
					// Открытие сессии кодировщика
					if (m_encoder != null)
						m_encoder.Release();
					m_encoder = codec.GetEncoder();
				}

				// Выполняем кодирование
				byte[] buf = m_encoder.Encode(data);
				// A failed encode gives zeroed output of the expected size in the target codec and
				// resets the encoder for the next call.
				if (buf == null || buf.Length == 0)
				{
					// При ошибке кодирования освобождаем кодировщик и генерим тишину
					m_encoder.Dispose();
					m_encoder = null;
					return new byte[codec.GetFrameSize((int)pcmCodec.GetFrameTime(data).TotalMilliseconds)];
				}
				return buf;
			}

			private byte[] recodeFrame(AudioCodecInfo codecSrc, AudioCodecInfo codecDst, byte[] data)
			{
				// Compatible codecs are passed through unchanged.
				if (codecSrc.IsCompatible(codecDst))
					return data;

				// Дополняем используемые кодеки
				if (codecSrc.IsOpus)
					codecSrc = AudioCodecInfo.GetBestOpusCodec(codecDst.SampleRate);
				else if (codecDst.IsOpus)
					codecDst = AudioCodecInfo.GetBestOpusCodec(codecSrc.SampleRate);

				// Выполняем декодирование
				byte[] pcm = decodeFrame(codecSrc, data);
				// Перекодируем
				return encodeFrame(codecDst, AudioCodecInfo.GetBestPcmCodec(codecSrc.SampleRate), pcm);
			}

			/// <summary>
			/// Ресемплинг голосового фрейма
			/// </summary>
			/// <param name="pcm">входной фрейм</param>
			/// <param name="srcSampleRate">частота дискретизации входного фрейма</param>
			/// <param name="dstSampleRate">требуемая частота дискретизации для результирущего фрейма</param>
			/// <returns>передискретизированный фрейм</returns>
			private byte[] resampleFrame(byte[] pcm, int srcSampleRate, int dstSampleRate)
			{
				// Открытие ресемплера
				if (m_resampler == null)
					m_resampler = new AudioConverter();
				// Выполняем ресемплинг
				byte[] buf = m_resampler.Resample(srcSampleRate, dstSampleRate, 1, pcm);
				// A failed resample gives silence sized for the target rate and the same length,
				// and the resampler is created again on the next call.
				if (buf == null || buf.Length == 0)
				{
					// В случае, если ресемплить не удалось - сбрасываем ресемплер, возвращаем тишину
					m_resampler.Dispose();
					m_resampler = null;
					AudioCodecInfo codecSrc = AudioCodecInfo.GetBestPcmCodec(srcSampleRate);
					buf = new byte[AudioCodecInfo.GetBestPcmCodec(dstSampleRate).GetFrameSize((int)codecSrc.GetFrameTime(pcm).TotalMilliseconds)];
				}
				return buf;
			}
		}

		#region class
		private AQueue<VoiceWriteInfo> m_voiceWriteQueue;
		private TransmitAudioSessionInfo m_info;
		private Stopwatch m_timer = new Stopwatch();
		#endregion

		#region .ctor
		public QueuedAudioWriter()
		{
			m_voiceWriteQueue = new AQueue<VoiceWriteInfo>(
				"Audio Writer",
				true,
				item => { item.Process(); }
			);
			m_voiceWriteQueue.StartQueue();
		}
		public void Dispose()
		{
			Close();
			m_voiceWriteQueue.StopQueue();
		}
		#endregion

		#region public function
		/// <summary>
		/// Начата ли запись потока голоса
		/// </summary>
		public bool IsOpen
		{
			get
			{
				// Создаём блокировку очереди записи
				using (LockManager.Lock(this))
				{
					return m_info != null;
				}
			}
		}
		public TimeSpan Duration
		{
			get { return m_timer.Elapsed; }
		}
		public void Open(string fileName, AudioCodecInfo codec, List<GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Session.SessionParameter> parameters)
		{
			// The stopwatch restarts after Close, so the previous session is stamped with its
			// own elapsed time.
			// Создаём блокировку остального кода
			using (LockManager.Lock(this))
			{
				// Закрываем предыдущую запись
				Close();
				m_timer.Restart();
				try
				{
					// Создаём сессию записи
					m_info = new TransmitAudioSessionInfo(parameters, codec);
					m_info.FileName = fileName;
					// Открываем устройство записи
					m_voiceWriteQueue.EnqueueItem(new VoiceWriteInfo(m_info, null, VoiceWriteCommands.Open, null, TimeSpan.Zero));
				}
				catch
				{
					throw;
				}
			}
		}
		public void Close()
		{
			TimeSpan duration = m_timer.Elapsed;
			// Создаём блокировку остального кода
			using (LockManager.Lock(this))
			{
				if (m_info == null)
					return;

				// Закрываем все активные каналы
				using (LockManager.Lock(m_info.ActiveChannels))
				{
					foreach (TransmitAudioChannelInfo channel in m_info.ActiveChannels)
						m_voiceWriteQueue.EnqueueItem(new VoiceWriteInfo(m_info, channel, VoiceWriteCommands.CloseChannel, null, duration));
					m_info.ActiveChannels.Clear();
				}

				// Закрываем устройство записи
				m_voiceWriteQueue.EnqueueItem(new VoiceWriteInfo(m_info, null, VoiceWriteCommands.Close, null, duration));

				// Сбрасываем сессию записи
				m_info = null;
			}
		}
		public void OpenChannel(int channelNo, List<ChannelParameter> parameters)
		{
			TimeSpan duration = m_timer.Elapsed;
			// Создаём блокировку остального кода
			using (LockManager.Lock(this))
			{
				if (m_info == null)
					return;

				using (LockManager.Lock(m_info.ActiveChannels))
				{
					// A second open of a channel number that is already open is ignored.
					TransmitAudioChannelInfo channel = m_info.ActiveChannels.Find(item => item.ChannelNo == channelNo);
					if (channel != null)
						return;

					channel = new TransmitAudioChannelInfo(channelNo, parameters);
					channel.TimeStartOffset = duration;

					// Открываем канал записи
					m_voiceWriteQueue.EnqueueItem(new VoiceWriteInfo(m_info, channel, VoiceWriteCommands.OpenChannel, null, duration));
					// The channel is registered right away, so writes that follow are queued after
					// its OpenChannel command.
					m_info.ActiveChannels.Add(channel);
				}
			}
		}
		public void CloseChannel(int channelNo)
		{
			TimeSpan duration = m_timer.Elapsed;
			// Создаём блокировку остального кода
			using (LockManager.Lock(this))
			{
				if (m_info == null)
					return;

				using (LockManager.Lock(m_info.ActiveChannels))
				{
					TransmitAudioChannelInfo channel = m_info.ActiveChannels.Find(item => item.ChannelNo == channelNo);
					if (channel != null)
					{
						// Закрываем канал записи
						m_voiceWriteQueue.EnqueueItem(new VoiceWriteInfo(m_info, channel, VoiceWriteCommands.CloseChannel, null, duration));
						// The channel leaves the active list right away, so later writes for it
						// are not queued. Writes already queued are dropped once the queue has
						// marked it inactive.
						m_info.ActiveChannels.Remove(channel);
					}
				}
			}
		}
		public void Write(int channelNo, IRTPPacket packet)
		{
			TimeSpan duration = m_timer.Elapsed;
			// Создаём блокировку остального кода
			using (LockManager.Lock(this))
			{
				if (m_info == null)
					return;

				using (LockManager.Lock(m_info.ActiveChannels))
				{
					TransmitAudioChannelInfo channel = m_info.ActiveChannels.Find(item => item.ChannelNo == channelNo);
					if (channel != null)
						m_voiceWriteQueue.EnqueueItem(new VoiceWriteInfo(m_info, channel, VoiceWriteCommands.WriteChannel, packet, duration));
				}
			}
		}
		#endregion
	}
}
