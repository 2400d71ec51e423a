/*
 * Holds one action recorded during a call: its kind, its offset into the call, its duration,
 * contact, comment and transcription state, plus a database id and the system it came from.
 * Instances are built either from the action constructor at run time or from a database row
 * through Deserialize. During a call, AddAudio gathers audio from RTP packets or raw payloads into
 * one mono writer created on first use, and GetAudio closes that writer and returns voice blocks.
 * SaveSync is a fixed per-instance object that callers can lock on; nothing here locks it.
 */
using System;
using System.Data;
using GALVETIX.Audio;
using GALVETIX.Audio.Speech;
using BelneLin.Helpers;
using BelneLin.Network.Audio;
using BelneLin.Objects;

namespace CylaVan.Objects.Voice
{
	public class CallActionInfo
	{
		public object SaveSync
		{
			get;
		} = new object();

		public long DbId
		{
			get;
			set;
		}

		public Guid SystemId
		{
			get;
			set;
		} = Guid.Empty;
		

		private CallActions m_action;

		public CallActions Action
		{
			get
			{
				return m_action;
			}
		}


		private TimeSpan m_offset;

		public TimeSpan Offset
		{
			get
			{
				return m_offset;
			}
		}

		private TimeSpan m_duration = TimeSpan.Zero;

		public TimeSpan Duration
		{
			get
			{
				return m_duration;
			}

			set
			{
				m_duration = value;
			}
		}


		private ContactInfo m_contact;

		public ContactInfo Contact
		{
			get
			{
				return m_contact;
			}
		}

		private string m_comment;

		public string Comment
		{
			get
			{
				return m_comment;
			}

			set
			{
				m_comment = value;
			}
		}



		private bool m_hasTranscription;

		public bool HasTranscription
		{
			get
			{
				return m_hasTranscription;
			}

			set
			{
				m_hasTranscription = value;
			}
		}


		private string m_transcription = string.Empty;

		public string Transcription
		{
			get
			{
				return m_transcription;
			}
			set
			{
				m_transcription = value;
			}
		}


		public string SystemName
		{
			get;
			set;
		} = string.Empty;

		public CallActionInfo()
		{

		}

		/// <summary>
		/// A null contact or comment is replaced with ContactInfo.Empty or an empty string, so
		/// objects built this way never return null from those getters; Duration stays zero until
		/// it is set.
		/// </summary>
		public CallActionInfo(CallActions action, TimeSpan offset, ContactInfo contact, string comment = null)
		{
			m_action = action;
			m_offset = offset;
			m_contact = contact ?? ContactInfo.Empty;
			m_comment = comment ?? string.Empty;
		}

		public CallActionInfo(IDataRecord record)
		{
			Deserialize(record);
		}
		
		public void AddAudio(IRTPPacket packet)
		{
			AddAudio(AudioCodecInfo.GetCodec(packet.PayloadType), packet.Payload);
		}

		private AudioDataWriter m_audio;

		public void AddAudio(AudioCodecInfo codec, byte[] data)
		{
			// A null codec, null data, or a payload under 10 bytes is dropped without error.
			if (codec == null || data == null || data.Length < 10)
			{
				return;
			}

			if (m_audio == null)
			{
				// The writer's codec is fixed by the first accepted chunk: PCMU stays PCMU, while
				// PCMA and any other codec give PCMA; later chunks are still passed to Write with
				// their own codec.
				var audioCodec = codec == AudioCodecInfo.PCMA
					? AudioCodecInfo.PCMA
					: codec == AudioCodecInfo.PCMU
						? AudioCodecInfo.PCMU
						: AudioCodecInfo.PCMA;
						
				m_audio = new AudioDataWriter(stereo: false, codec: audioCodec);
				// Voice detection is read from the transcriptor config only once, when the writer
				// is created.
				m_audio.DetectVoice = Transcriptor.Config.UseVoiceDetection;
			}
			
			m_audio.Write(codec, data);
		}

		public AudioDataInfo[] GetAudio()
		{
			if (m_audio == null)
			{
				return null;
			}

			// The writer is closed here and m_audio is kept, so GetAudio belongs after the last
			// AddAudio call.
			m_audio.Close();

			if (m_audio.HasVoice)
			{
				// Null comes back both when no audio was added and when no voice was found;
				// otherwise the recording is split using the configured MaxBlock.
				return m_audio.SplitByInterval(Transcriptor.Config.MaxBlock);
			}

			return null;
		}

		public void Deserialize(IDataRecord record)
		{
			DbId = Convert.ToInt64(record["id"]);
			// The column is read as an int and narrowed to a byte before the enum cast, so in the
			// default unchecked context 258 becomes 2.
			m_action = (CallActions) (byte) Convert.ToInt32(record["action"]);
			// Offset and duration are stored in milliseconds and rounded to whole seconds by
			// TimeSpanHelper.
			m_offset = TimeSpanHelper.RoundToSeconds(TimeSpan.FromMilliseconds(Convert.ToInt32(record["offset"])));
			m_duration = TimeSpanHelper.RoundToSeconds(TimeSpan.FromMilliseconds(Convert.ToInt32(record["duration"])));
			// The cast needs a Guid value; a DBNull here throws InvalidCastException.
			SystemId = (Guid) record["system_id"];
			SystemName = record["system_name"].ToString();
			m_contact = ContactInfo.Parse(record["contact"].ToString());
			m_comment = record["comment"].ToString();
			m_hasTranscription = Convert.ToBoolean(record["has_transcription"]);
			// A DBNull transcription becomes an empty string through DBNull.ToString, and a null
			// one becomes empty through the fallback.
			m_transcription = record["transcription"]?.ToString() ?? string.Empty;
		}
	}
}
