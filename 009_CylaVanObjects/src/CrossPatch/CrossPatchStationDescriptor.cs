/*
 * Describes one station in a cross patch: its Guid, site, group and radio numbers, a patch mode
 * and an optional radio contact, plus runtime fields that only other code sets and reads. The
 * binary form carries the Guid, numbers, mode and contact. Update and the copy constructor copy
 * just the Guid, numbers and mode, so a copy starts with no contact and default runtime fields.
 * The text form from ToString and Parse is shorter still: Guid, optional site with group, and
 * mode, separated by ':'.
 */
using System;
using System.IO;
using BelneLin.Common;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Users;

namespace CylaVan.Objects.CrossPatch
{
	/// <summary>
	/// Cross Patch Station descriptor class.
	/// </summary>
	public class CrossPatchStationDescriptor : ISerializableObject
    {
		private Guid m_id = Guid.Empty;
		private int m_activeSite = 0;
		/// <summary>
		/// A new instance has group -1, but Parse resets it to 0 before reading.
		/// </summary>
		private int m_activeGroup = -1;
		private int m_activeRadio = 0;
		private CylaVan.Objects.Devices.RadioContactInfo m_contact = null;
		private GroupPatchModes m_mode = GroupPatchModes.Always;
		private bool m_runtimeEnabled = false;
        private Guid m_runtimeServiceId = System.Guid.Empty;
        private BelneLin.Status.AudioPath.AudioPathType m_runtimeCallType = BelneLin.Status.AudioPath.AudioPathType.UNKNOWN;
        private DeviceGroup m_runtimeGroup = null;
		private UserGroup m_runtimeUserGroup = null;
        private Device m_runtimeRadio = null;
		private KeyValueClass<int, string> m_runtimeCustom = null;
        private string m_runtimePhone = string.Empty;
        private bool m_runtimeInitNewSession = false;

        public CrossPatchStationDescriptor()
		{
		}

		public CrossPatchStationDescriptor(CrossPatchStationDescriptor source)
		{
			Update(source);
		}

		public CrossPatchStationDescriptor(BinaryReader reader)
		{
			Deserialize(reader);
		}

		public Guid Id
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public int ActiveSite
		{
			get { return m_activeSite; }
			set { m_activeSite = value; }
		}

		public int ActiveGroup
		{
			get { return m_activeGroup; }
			set { m_activeGroup = value; }
		}

		public int ActiveRadio
		{
			get { return m_activeRadio; }
			set { m_activeRadio = value; }
		}
		
		public RadioContactInfo Contact
		{
			get { return m_contact; }
			set { m_contact = value; }
		}
		
		public GroupPatchModes Mode
		{
			get { return m_mode;}
			set { m_mode = value; }
		}
		
		/// <summary>
		/// An empty Guid marks the descriptor as unset; ToString then returns an empty string, and
		/// Parse of a blank string restores this state.
		/// </summary>
		public bool IsEmpty
		{
			get { return (m_id.Equals(Guid.Empty)); }
		}

		public bool RuntimeEnabled
		{
			get { return m_runtimeEnabled; }
			set { m_runtimeEnabled = value; }
		}
		
		public Guid RuntimeServiceId
		{
			get { return m_runtimeServiceId; }
			set { m_runtimeServiceId = value; }
		}

		public BelneLin.Status.AudioPath.AudioPathType RuntimeCallType
		{
			get { return m_runtimeCallType; }
			set { m_runtimeCallType = value; }
		}

		public DeviceGroup RuntimeGroup
		{
			get { return m_runtimeGroup; }
			set { m_runtimeGroup = value; }
		}
		
		public UserGroup RuntimeUserGroup
		{
			get { return m_runtimeUserGroup; }
			set { m_runtimeUserGroup = value; }
		}

        public Device RuntimeRadio
		{
			get { return m_runtimeRadio; }
			set { m_runtimeRadio = value; }
		}

		public KeyValueClass<int, string> RuntimeCustom
		{
			get { return m_runtimeCustom; }
			set { m_runtimeCustom = value; }
		}
		
		public string RuntimePhone
		{
			get { return m_runtimePhone; }
			set { m_runtimePhone = value; }
		}
		
		public bool RuntimeInitNewSession
		{
			get { return m_runtimeInitNewSession; }
			set { m_runtimeInitNewSession = value; }
		}

		/// <summary>
		/// Updates the content of this descriptor according to data from another instance.
		/// </summary>
		/// <param name="source">Source of data</param>
		public void Update(CrossPatchStationDescriptor source)
		{
			m_id = source.m_id;
			m_activeSite = source.m_activeSite;
			m_activeGroup = source.m_activeGroup;
			m_activeRadio = source.m_activeRadio;
			m_mode = source.m_mode;
		}

		/// <summary>
		/// Serialize this instance into binary writer.
		/// </summary>
		/// <param name="writer">Destination writer</param>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write(m_id.ToByteArray());
			writer.Write(m_activeSite);
			writer.Write(m_activeGroup);
			writer.Write(m_activeRadio);
			// Mode goes out as one byte, followed by a boolean saying whether contact data comes
			// next; Deserialize reads the same order and sets contact to null when the boolean is
			// false.
			writer.Write((byte)m_mode);
			if (m_contact == null)
				writer.Write(false);
			else
			{
				writer.Write(true);
				m_contact.Serialize(writer);
			}
		}

		/// <summary>
		/// Deserialize data from binary reader into this instance.
		/// </summary>
		/// <param name="reader">Source of data</param>
		public void Deserialize(BinaryReader reader)
		{
			m_id = new Guid(reader.ReadBytes(16));
			m_activeSite = reader.ReadInt32();
			m_activeGroup = reader.ReadInt32();
			m_activeRadio = reader.ReadInt32();
			m_mode = (GroupPatchModes)reader.ReadByte();
			if (reader.ReadBoolean())
				m_contact = new RadioContactInfo(reader);
			else
				m_contact = null;
		}
		
		/// <summary>
		/// Constructs the string representation of this instance.
		/// </summary>
		/// <returns>String representation</returns>
		public override string ToString()
		{
			if (IsEmpty) return string.Empty;
			// Example: site 3, group 12, mode 1 gives "<guid>:3.12:1"; with site 0 the site and
			// dot are dropped, giving "<guid>:12:1". ActiveRadio is not included.
			return m_id.ToString() + ":" + ((m_activeSite==0)?"":m_activeSite+".") + m_activeGroup + ":" + (byte)m_mode;
		}

		/// <summary>
		/// Parses the instance from the string representation.
		/// </summary>
		/// <param name="value">String with parameters</param>
		public void Parse(string value)
		{
			// Resets id, numbers and mode first, so any part missing from value ends at these
			// defaults; contact and runtime fields are not touched.
			m_id = Guid.Empty;
			m_activeSite = 0;
			m_activeGroup = 0;
			m_activeRadio = 0;
			m_mode = GroupPatchModes.Always;
			if (value.Trim() == string.Empty) return;
			string[] arr = value.Trim().Split(new char[] { ':' });
			// The Guid constructor and the int and byte parses throw FormatException on malformed
			// parts.
			m_id = new Guid(arr[0]);
			if (arr.Length > 1)
			{
				// A dot after the first character splits site from group, so "3.12" gives site 3
				// and group 12, while "12" sets only the group and leaves site at 0.
				if (arr[1].IndexOf('.') > 0)
				{
					m_activeSite = int.Parse(arr[1].Substring(0, arr[1].IndexOf('.')));
					m_activeGroup = int.Parse(arr[1].Substring(arr[1].IndexOf('.') + 1));
				}
				else
					m_activeGroup = int.Parse(arr[1]);
			}
			if (arr.Length > 2)
				m_mode = (GroupPatchModes)byte.Parse(arr[2]);
		}
	}
}
