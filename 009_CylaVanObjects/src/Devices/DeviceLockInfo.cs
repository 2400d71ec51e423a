/*
 * Records a device's lock state: its ID, its name, whether its state has LockWait set and whether
 * it is killed. It is built either from a Device or from a binary stream, and Serialize writes the
 * fields in the order the reader constructor expects.
 */
using GALVETIX.Time;
using System;
using System.IO;

namespace CylaVan.Objects.Devices
{
	public class DeviceLockInfo
	{
		private readonly int m_id;

		private bool m_waitMode;

		private bool m_killMode;

		private readonly string m_name;

		private DateTimeEx m_date;

		private string m_reason;

		public DeviceLockInfo(Device device)
		{
			m_id = device.ID;
			m_waitMode = (device.DeviceState & DeviceState.LockWait) != 0;
			m_killMode = device.IsKilled;
			m_name = device.Name;
			// A record taken from a Device has no date or reason until Update supplies them.
			m_date = DateTimeEx.MinValue;
			m_reason = string.Empty;
		}

		public DeviceLockInfo(BinaryReader reader)
		{
			m_id = reader.ReadInt32();
			m_waitMode = reader.ReadBoolean();
			m_killMode = reader.ReadBoolean();
			m_name = reader.ReadString();
			m_date = reader.ReadDateTimeEx(false);
			m_reason = reader.ReadString();
		}

		public void Update(DateTimeEx date, string reason)
		{
			m_date = date;
			m_reason = reason;
		}

		public Int32 Id => m_id;

		public bool WaitMode => m_waitMode;

		public bool KillMode => m_killMode;

		/// <summary>
		/// Killed outranks waiting: the value is 2 when killed, even if LockWait is also set, 1
		/// when only waiting and 0 otherwise.
		/// </summary>
		public int State => m_killMode ? 2 : (m_waitMode ? 1 : 0);

		public string Name => m_name;

		public DateTimeEx Date => m_date;

		public string Reason => m_reason;

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(m_id);
			writer.Write(m_waitMode);
			writer.Write(m_killMode);
			writer.Write(m_name);
			DateTimeExExtensions.Write(writer, m_date);
			writer.Write(m_reason);
		}
	}
}
