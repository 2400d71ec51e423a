/*
 * Holds a named set of radio status entries. A non-group profile also has three optional system
 * status codes: emergency, online and offline. The profile moves between a binary stream, an XML
 * element, and a database command or reader; the database form stores the profile's XML as a
 * string, so it goes through the XML methods. The copy constructor copies by round-tripping
 * through an in-memory binary stream, and UpdateProperties copies through an XML element. The
 * binary methods run under LockManager.Lock(this).
 */
using System;
using System.Data.Common;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using BelneLin.Common;
using CylaVan.Objects.Profiles;
using BelneLin.Database;
using GALVETIX.Lock;

namespace CylaVan.Objects.RadioStatus
{
	public class RadioStatusProfile: ObjectBase, ISerializableObject
	{
		private bool m_isDefault;
		private bool m_isGroup;
		/// <summary>
		/// Config returns this list itself, so callers modify it in place; both Deserialize paths
		/// clear it before refilling it.
		/// </summary>
		private List<RadioStatusInfo> m_config = new List<RadioStatusInfo>();

		public RadioStatusProfile()
		{
		}
		public RadioStatusProfile(BinaryReader reader)
		{
			Deserialize(reader);
		}
		public RadioStatusProfile(XmlElement node)
		{
			Deserialize(node);
		}
		public RadioStatusProfile(RadioStatusProfile source)
		{
			// Builds a deep copy: base fields, flags, every status entry and the system codes are
			// written from source and read back into this instance, so no list or entry is shared
			// with source.
			using (MemoryStream ms = new MemoryStream())
			{
				BinaryWriter writer = new BinaryWriter(ms);
				source.Serialize(writer);

				writer.Flush();
				// Flush pushes buffered bytes into the stream, and the rewind lets the reader
				// start at the first byte the writer produced.
				ms.Seek(0, SeekOrigin.Begin);

				BinaryReader reader = new BinaryReader(ms);
				Deserialize(reader);
			}
		}

		public override BelneLin.Common.ObjectType ObjectType
		{
			get { return ObjectType.RadioStatusProfile; }
		}

		public bool IsDefault
		{
			get { return m_isDefault; }
			set { m_isDefault = value; }
		}
		public bool IsGroup
		{
			get { return m_isGroup; }
			set { m_isGroup = value; }
		}
		public List<RadioStatusInfo> Config
		{
			get { return m_config; }
		}
		public bool UseStatusEmergency { get; set; }
		public ushort StatusEmergency { get; set; }
		public bool UseStatusOnline { get; set; }
		public ushort StatusOnline { get; set; }
		public bool UseStatusOffline { get; set; }
		public ushort StatusOffline { get; set; }

		/// <summary>
		/// Name and Description are copied directly because the XML form does not carry them. The
		/// rest goes through an XML round trip, and IsDefault is not in the XML, so this instance
		/// keeps its own value. EndUpdate sits in finally so it runs even if parsing throws.
		/// </summary>
		public void UpdateProperties(RadioStatusProfile source)
		{
			BeginUpdate();
			try
			{
				Name = source.Name;
				Description = source.Description;

				XmlElement node = XmlHelper.MarkingXmlDocument(new XmlDocument());
				source.Serialize(node);
				Deserialize(node);
			}
			finally
			{
				EndUpdate();
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public override void Serialize(BinaryWriter writer)
		{
			using (LockManager.LockItem lockItem = LockManager.Lock(this))
			{
				base.Serialize(writer);

				writer.Write(m_isDefault);
				writer.Write(m_isGroup);
				// The count is written as a 16-bit value, and Deserialize reads exactly that many
				// entries back.
				writer.Write((ushort)(m_config.Count));

				foreach (RadioStatusInfo statusInfo in m_config)
				{
					statusInfo.Serialize(writer);
				}

				// Group profiles write no system-code section, and Deserialize uses the IsGroup it
				// has just read to skip the same section. Each code follows its flag only when the
				// flag is true; for example, UseStatusOnline false writes one false byte and no
				// code.
				if (!m_isGroup)
				{
					writer.Write(UseStatusEmergency);
					if (UseStatusEmergency)
					{
						writer.Write(StatusEmergency);
					}

					writer.Write(UseStatusOnline);
					if (UseStatusOnline)
					{
						writer.Write(StatusOnline);
					}

					writer.Write(UseStatusOffline);
					if (UseStatusOffline)
					{
						writer.Write(StatusOffline);
					}
				}
			}
		}
		public override void Deserialize(BinaryReader reader)
		{
			using (LockManager.LockItem lockItem = LockManager.Lock(this))
			{
				base.Deserialize(reader);

				m_isDefault = reader.ReadBoolean();
				m_isGroup = reader.ReadBoolean();
				int count = reader.ReadUInt16();

				m_config.Clear();
				for (int i = 0; i < count; i++)
				{
					m_config.Add(new RadioStatusInfo(reader));
				}

				// For group profiles, all six system-code properties keep whatever values they had
				// before.
				if (!m_isGroup)
				{
					UseStatusEmergency = reader.ReadBoolean();
					// A disabled code is reset to 0 rather than keeping its previous value.
					StatusEmergency = UseStatusEmergency ? reader.ReadUInt16() : (ushort)0;

					UseStatusOnline = reader.ReadBoolean();
					StatusOnline = UseStatusOnline ? reader.ReadUInt16() : (ushort)0;

					UseStatusOffline = reader.ReadBoolean();
					StatusOffline = UseStatusOffline ? reader.ReadUInt16() : (ushort)0;
				}
			}
		}
		/// <summary>
		/// IsGroup is written only for non-default profiles, so a default profile's XML reads back
		/// with the target's current m_isGroup. Each entry becomes a Status child. Non-group
		/// profiles also get a System child whose boolean attributes mirror the Use flags and whose
		/// Emergency, Online and Offline children hold the codes.
		/// </summary>
		public void Serialize(XmlElement node)
		{
			if (!m_isDefault)
			{
				XmlHelper.AppendAttribute(node.OwnerDocument, node, "IsGroup", m_isGroup);
			}

			foreach (RadioStatusInfo statusInfo in m_config)
			{
				XmlElement itemNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Status");
				statusInfo.Serialize(itemNode);
			}

			if (!m_isGroup)
			{
				XmlElement systemNode = XmlHelper.AppendElement(node.OwnerDocument, node, "System");

				XmlHelper.AppendAttribute(node.OwnerDocument, systemNode, "Emergency", UseStatusEmergency);
				if (UseStatusEmergency)
				{
					var itemNode = XmlHelper.AppendElement(node.OwnerDocument, systemNode, "Emergency");
					XmlHelper.AppendAttribute(node.OwnerDocument, itemNode, "StatusCode", StatusEmergency);
				}

				XmlHelper.AppendAttribute(node.OwnerDocument, systemNode, "Online", UseStatusOnline);
				if (UseStatusOnline)
				{
					var itemNode = XmlHelper.AppendElement(node.OwnerDocument, systemNode, "Online");
					XmlHelper.AppendAttribute(node.OwnerDocument, itemNode, "StatusCode", StatusOnline);
				}

				XmlHelper.AppendAttribute(node.OwnerDocument, systemNode, "Offline", UseStatusOffline);
				if (UseStatusOffline)
				{
					var itemNode = XmlHelper.AppendElement(node.OwnerDocument, systemNode, "Offline");
					XmlHelper.AppendAttribute(node.OwnerDocument, itemNode, "StatusCode", StatusOffline);
				}
			}
		}
		public void Deserialize(XmlElement node)
		{
			if (node.HasAttribute("IsGroup"))
			{
				// bool.Parse accepts True or False without regard to case and throws on any other
				// text.
				m_isGroup = bool.Parse(XmlHelper.GetAttributeValue(node, "IsGroup", m_isGroup.ToString()));
			}

			m_config.Clear();
			foreach (XmlNode statusNode in node.SelectNodes("Status"))
			{
				RadioStatusInfo statusInfo = new RadioStatusInfo((XmlElement)statusNode);
				m_config.Add(statusInfo);
			}

			if (!m_isGroup)
			{
				// A missing System element, or a missing code element for an enabled flag, leaves
				// the current property values. Each TryGetAttribute call gets the current value as
				// its third argument.
				var systemNode = node.SelectSingleNode("System") as XmlElement;
				if (systemNode != null)
				{
					UseStatusEmergency = XmlHelper.TryGetAttributeBoolean(systemNode, "Emergency", UseStatusEmergency);
					if (UseStatusEmergency)
					{
						var itemNode = systemNode.SelectSingleNode("Emergency") as XmlElement;
						if (itemNode != null)
						{
							// The int result is cast to ushort, so only its low 16 bits are kept.
							StatusEmergency = (ushort)XmlHelper.TryGetAttributeInt(itemNode, "StatusCode", StatusEmergency);
						}
					}

					UseStatusOnline = XmlHelper.TryGetAttributeBoolean(systemNode, "Online", UseStatusOnline);
					if (UseStatusOnline)
					{
						var itemNode = systemNode.SelectSingleNode("Online") as XmlElement;
						if (itemNode != null)
						{
							StatusOnline = (ushort)XmlHelper.TryGetAttributeInt(itemNode, "StatusCode", StatusOnline);
						}
					}

					UseStatusOffline = XmlHelper.TryGetAttributeBoolean(systemNode, "Offline", UseStatusOffline);
					if (UseStatusOffline)
					{
						var itemNode = systemNode.SelectSingleNode("Offline") as XmlElement;
						if (itemNode != null)
						{
							StatusOffline = (ushort)XmlHelper.TryGetAttributeInt(itemNode, "StatusCode", StatusOffline);
						}
					}
				}
			}
		}

		public void Serialize(TrboCommand cmd)
		{
			XmlDocument document = new XmlDocument();

			XmlElement itemNode = XmlHelper.MarkingXmlDocument(document); 
			Serialize(itemNode);

			cmd.RemoveParameters();
			cmd.AddParameter("@id", ID);
			cmd.AddParameter("@name", Name);
			cmd.AddParameter("@description", Description);
			cmd.AddParameter("@is_default", m_isDefault);
			cmd.AddParameter("@profileType", (byte)ProfileType.Radio);
			cmd.AddParameter("@data", document.OuterXml);
		}
		public void Deserialize(DbDataReader reader)
		{
			Name = Convert.ToString(reader["name"]);
			Description = Convert.ToString(reader["description"]);
			m_isDefault = Convert.ToBoolean(reader["is_default"]);
			// A default profile always gets ID 0, whatever the id column holds.
			if (m_isDefault)
			{
				ID = 0;
			}
			else
			{
				ID = Convert.ToInt32(reader["id"]);
			}

			XmlDocument document = new XmlDocument();
			// Name and Description come from their own columns, while everything else comes from
			// the XML; LoadXml throws if the data column is not well-formed XML.
			document.LoadXml(Convert.ToString(reader["data"]));
			Deserialize(document.DocumentElement);
		}

	}
}
