/*
 * Describes a command that can be sent to a device, with flags for a mandatory note, clearing an
 * alarm, active-only use and the enabled state. Serialize and Deserialize add these four flags, in
 * that order, after the ObjectBase fields.
 */
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Devices
{
	public class DeviceCommand : ObjectBase
	{
		private bool m_mandatoryNote;
		private bool m_clearAlarmCommand;
		private bool m_onlyForActive;
		/// <summary>
		/// Commands start enabled unless a deserialized value says otherwise.
		/// </summary>
		private bool m_enabled = true;

		public DeviceCommand(int id, string name, string caption)
		{
			ID = id;
			Name = name;
			Description = caption;
		}

		public override int ID { get; set; }

		/// <summary>
		/// Read-only alias of ID.
		/// </summary>
		public int Id => ID;

		public DeviceCommand(int id)
		{
			ID = id;
		}

		public DeviceCommand(BinaryReader reader)
		{
			Deserialize(reader);
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.DeviceCommand; }
		}

		public bool MandatoryNote
		{
			get { return m_mandatoryNote; }
			set { m_mandatoryNote = value; }
		}

		public bool ClearAlarmCommand
		{
			get { return m_clearAlarmCommand; }
			set { m_clearAlarmCommand = value; }
		}

		public virtual bool OnlyForActive
		{
			get { return m_onlyForActive; }
		}

		public bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		public override string ToString()
		{
			return Description;
		}

		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);

			writer.Write(m_mandatoryNote);
			writer.Write(m_clearAlarmCommand);
			// Writes the property rather than the field, so a subclass that overrides
			// OnlyForActive sends its own value; Deserialize stores the value it reads in the
			// field.
			writer.Write(OnlyForActive);
			writer.Write(m_enabled);
		}

		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);

			m_mandatoryNote = reader.ReadBoolean();
			m_clearAlarmCommand = reader.ReadBoolean();
			m_onlyForActive = reader.ReadBoolean();
			m_enabled = reader.ReadBoolean();
		}
	}
}
