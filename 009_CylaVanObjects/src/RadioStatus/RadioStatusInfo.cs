/*
 * Holds one subscriber status entry: a direction flag, a numeric code, a display name, a severity
 * and a set-status flag. It copies that entry between instances, a binary stream and XML
 * attributes. The binary form is a fixed field sequence with no version marker, so Serialize and
 * Deserialize must keep the same order. The XML form writes a Version attribute and reads each
 * other attribute only when it is present.
 */
using System;
using System.IO;
using System.Xml;

using BelneLin.Common;
using CylaVan.Objects.Properties;

//	Класс описывает информацию о статусе абонента.
namespace CylaVan.Objects.RadioStatus
{
	public class RadioStatusInfo: ISerializableObject
	{
		private const int C_VERSION = 1;

		private bool m_isOut;
		private int m_statusCode;
		private string m_name = String.Empty;
		private SeverityLevel m_severity = SeverityLevel.Normal;
		/// <summary>
		/// Starts true, and the four-argument constructor leaves it that way; Update and both
		/// Deserialize methods overwrite it.
		/// </summary>
		private bool m_setStatus = true;
		

		public RadioStatusInfo(RadioStatusInfo source)
		{
			// Copies every field including m_setStatus; Update reads the fields of source
			// directly, so a null source throws NullReferenceException.
			Update(source);
		}
		public RadioStatusInfo(bool isOut, int statusCode, string name, SeverityLevel severity)
		{
			m_isOut = isOut;
			m_statusCode = statusCode;
			m_name = name;
			m_severity = severity;
		}
		public RadioStatusInfo(BinaryReader reader) 
		{
			Deserialize(reader);
		}
		public RadioStatusInfo(XmlElement node)
		{
			Deserialize(node);
		}

		public void Update(RadioStatusInfo source)
		{
			m_isOut = source.m_isOut;
			m_statusCode = source.m_statusCode;
			m_name = source.m_name;
			m_severity = source.m_severity;
			m_setStatus = source.m_setStatus;
		}

		public bool IsOut
		{
			get { return m_isOut; }
			set { m_isOut = value; }
		}
		public int StatusCode
		{
			get { return m_statusCode; }
			set { m_statusCode = value; }
		}
		/// <summary>
		/// When no name is stored, this returns a generated label, so code 5 with an empty name
		/// gives the resource text followed by ": 5". NameInternal returns the raw stored value,
		/// and Serialize writes m_name directly.
		/// </summary>
		public string Name
		{
			get
			{
				if (String.IsNullOrEmpty(m_name))
				{
					return Resources.Text_Status + ": " + m_statusCode.ToString();
				}

				return m_name;
			}
			set { m_name = value; }
		}
		public string NameInternal
		{
			get { return m_name; }
			set { m_name = value; }
		}
		public SeverityLevel Severity
		{
			get { return m_severity; }
			set { m_severity = value; }
		}
		public bool SetStatus
		{
			get { return m_setStatus; }
			set { m_setStatus = value; }
		}

		public void Serialize(BinaryWriter writer) 
		{
			writer.Write(m_isOut);
			writer.Write(m_statusCode);
			// A null name is written as an empty string and read back as empty, so after a round
			// trip the Name getter shows the generated label.
			writer.Write(m_name ?? String.Empty);
			// Only the low byte of the severity value is stored, and Deserialize casts that byte
			// back to SeverityLevel.
			writer.Write((byte)m_severity);
			writer.Write(m_setStatus);
		}
		public void Deserialize(BinaryReader reader) 
		{
			m_isOut = reader.ReadBoolean();
			m_statusCode = reader.ReadInt32();
			m_name = reader.ReadString();
			m_severity = (SeverityLevel)(reader.ReadByte());
			m_setStatus = reader.ReadBoolean();
		}

		public void Serialize(XmlElement node) 
		{
			node.SetAttribute("Version", C_VERSION.ToString());
			node.SetAttribute("IsOut", m_isOut.ToString());
			node.SetAttribute("StatusCode", m_statusCode.ToString());
			node.SetAttribute("Name", m_name);
			node.SetAttribute("Severity", ((int)m_severity).ToString());
			node.SetAttribute("SetStatus", m_setStatus.ToString());
		}
		/// <summary>
		/// An absent attribute leaves its field unchanged, so a fresh instance keeps its
		/// initializers, such as SetStatus true and Severity Normal. The Version attribute is never
		/// read, and a malformed value throws from bool.Parse or int.Parse.
		/// </summary>
		public void Deserialize(XmlElement node) 
		{
			if (node.HasAttribute("IsOut"))
			{
				m_isOut = bool.Parse(node.GetAttribute("IsOut"));
			}
			if (node.HasAttribute("StatusCode"))
			{
				m_statusCode = int.Parse(node.GetAttribute("StatusCode"));
			}
			if (node.HasAttribute("Name"))
			{
				m_name = node.GetAttribute("Name");
			}
			if (node.HasAttribute("Severity"))
			{
				m_severity = (SeverityLevel)(int.Parse(node.GetAttribute("Severity")));
			}
			if (node.HasAttribute("SetStatus"))
			{
				m_setStatus = bool.Parse(node.GetAttribute("SetStatus"));
			}
		}
	}
}
