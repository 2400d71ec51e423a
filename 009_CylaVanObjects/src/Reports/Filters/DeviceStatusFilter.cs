/*
 * Describes a device status filter as a status name paired with a NotifyChangeStatusAction.
 * Filters compare equal by that pair and convert to and from a binary form through
 * ISerializableObject, and the BinaryReader constructor fills a new instance by calling
 * Deserialize.
 */
using System.IO;

using BelneLin.Common;
using CylaVan.Objects.Messages;
namespace CylaVan.Objects.Reports.Filters
{
	public class DeviceStatusFilter : ISerializableObject
	{
		#region Private Fields
		private string m_statusName;
		private NotifyChangeStatusAction m_action;
		private string m_description;
		#endregion
		#region Public Properties
		/// <summary>
		/// Name of the status
		/// </summary>
		public string StatusName
		{
			get { return m_statusName; }
		}
		/// <summary>
		/// Status acion
		/// </summary>
		public NotifyChangeStatusAction Action
		{
			get { return m_action; }
		}
		/// <summary>
		/// If no text has been set, or an empty string was set, the getter builds the text from the
		/// action name, a colon and the status name; an action named X with status "Busy" gives "X:
		/// Busy".
		/// </summary>
		public string Description
		{
			get
			{
				// Text for the filter description
				return string.IsNullOrEmpty(m_description) ? m_action.ToString() + @": " + m_statusName : m_description;
			}
			set { m_description = value; }
		}
		#endregion
		#region Constructors
		public DeviceStatusFilter()
		{
			// The action stays at the enum's default (zero) value.
			m_statusName = string.Empty;
		}

		/// <summary>
		/// Constructor with parameters
		/// </summary>
		/// <param name="statusName">Name of the status</param>
		/// <param name="action">Status action</param>
		public DeviceStatusFilter(string statusName, NotifyChangeStatusAction action)
		{
			m_statusName = statusName;
			m_action = action;
		}
		/// <summary>
		/// Constructor from serialization
		/// </summary>
		/// <param name="reader">Binary Reader</param>
		public DeviceStatusFilter(BinaryReader reader)
		{
			Deserialize(reader);
		}
		#endregion


		// Return the status filter
		public override string ToString()
		{
			return Description;
		}

		#region Overrides
		public override bool Equals(object obj)
		{
			DeviceStatusFilter status = obj as DeviceStatusFilter;
			if (status == null) return false;
			return status.StatusName == StatusName && status.Action == Action;
		}
		public override int GetHashCode()
		{
			unchecked
			{
				// Hashes the same two fields that Equals compares, so equal filters hash alike; a
				// null name counts as 0, so a null name with action byte 3 hashes to 3.
				return ((m_statusName != null ? m_statusName.GetHashCode() : 0) * 397) ^ (byte)m_action;
			}
		}
		#endregion
		#region ISerializableObject Members

		/// <summary>
		/// Only the name and the action byte are written, not Description, so a filter read back
		/// shows the generated text. BinaryWriter.Write(string) throws on a null name.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write(m_statusName);
			writer.Write((byte)m_action);
		}

		public void Deserialize(BinaryReader reader)
		{
			m_statusName = reader.ReadString();
			m_action = (NotifyChangeStatusAction)reader.ReadByte();
		}

		#endregion
	}
}
