using System.Linq;
using BelneLin.Common;
using System.IO;
using GALVETIX.Time;
using GALVETIX.Lock;


namespace CylaVan.Objects
{
	namespace Notification
	{
		/// <summary>
		/// Notify dispatcher message.
		/// </summary>
		public class NotifyDispatcherMessage : ObjectBase
		{
			private string m_subject = string.Empty;
			private string m_subjectDetails = string.Empty;
			private string m_text = string.Empty;
			private DateTimeEx m_date = DateTimeEx.MinValue;
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="severity">Alarm level.</param>
            /// <param name="notifyType">Notification message type.</param>
            /// <param name="text">Notification message text.</param>
            /// <param name="subject">Notification message subject.</param>
            /// <param name="date">Message date/time.</param>
            public NotifyDispatcherMessage(SeverityLevel severity, NotifyDispatcherTypes notifyType, string text, string subject, DateTimeEx date)
			{
				// SubjectDetails is not taken here and stays an empty string.
				Severity = severity;
				NotifyType = notifyType;
				m_text = text;
				m_subject = subject;
				m_date = date;
			}

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="reader">Serializing object content.</param>
			public NotifyDispatcherMessage(BinaryReader reader)
			{
				// Property initializers have already run, so the Warning default is overwritten by
				// the stream value.
				Deserialize(reader);
			}

			/// <summary>
			/// Alarm level like "Error", "Warning", "Alert", etc.
			/// </summary>
			public SeverityLevel Severity { get; set; } = SeverityLevel.Warning;
			/// <summary>
			/// Notification message type.
			/// </summary>
			public NotifyDispatcherTypes NotifyType { get; set; }
			/// <summary>
			/// Notification message subject.
			/// </summary>
			public string Subject
			{
				get
				{
					return m_subject;
				}
				set
				{
					m_subject = value;
				}
			}
			/// <summary>
			/// Notification message content.
			/// </summary>
			public string SubjectDetails
			{
				get
				{
					return m_subjectDetails;
				}
				set
				{
					m_subjectDetails = value;
				}
			}
			/// <summary>
			/// Notification message text.
			/// </summary>
			public string Text
			{
				get
				{
					return m_text;
				}
				set
				{
					m_text = value;
				}
			}
			/// <summary>
			/// Date message date/time.
			/// </summary>
			public DateTimeEx Date
			{
				get
				{
					return m_date;
				}
				set
				{
					m_date = value;
				}
			}
			/// <summary>
			/// Get object type.
			/// </summary>
			public override ObjectType ObjectType
			{
				get
				{
					return ObjectType.NotifyDispatcherMessage;
				}
			}
			/// <summary>
			/// Serialize object to a binary stream.
			/// </summary>
			/// <param name="writer">A serializing stream.</param>
			public override void Serialize(BinaryWriter writer)
			{
				// No version byte is written, so field order alone is the format and Deserialize
				// must match it. Each enum is stored in one byte, so its values must lie in 0 to
				// 255.
				writer.Write((byte)Severity);
				writer.Write((byte)NotifyType);
				// Strings are length-prefixed; BinaryWriter throws on a null string, so subject,
				// details and text must be non-null.
				writer.Write(m_subject);
				writer.Write(m_subjectDetails);
				writer.Write(m_text);
				m_date.Serialize(writer);
			}
			/// <summary>
			/// Deserialize object from binary stream.
			/// </summary>
			/// <param name="reader">A deserializing stream.</param>
			/// <exception cref="DeserializationException">If data in stream are corrupted.</exception>
			public override void Deserialize(BinaryReader reader)
			{
				// Bytes are cast back to the enums without range checks.
				Severity = (SeverityLevel)reader.ReadByte();
				NotifyType = (NotifyDispatcherTypes)reader.ReadByte();
				m_subject = reader.ReadString();
				m_subjectDetails = reader.ReadString();
				m_text = reader.ReadString();
				m_date = DateTimeEx.Deserialize(reader, false);
			}
		}
	}
}
