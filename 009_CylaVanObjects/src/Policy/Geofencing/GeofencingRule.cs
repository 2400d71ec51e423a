/*
 * Holds one geofencing policy rule: general settings, speed limits, region, device and lone-worker
 * selections, and a weekly schedule, all stored in a versioned binary format. New rules draw ids
 * from a shared static counter, and deserializing moves that counter past each loaded id so later
 * rules don't reuse it. The selection sets are SortedList maps whose key and value are the same
 * id. Their add, remove, query and clear methods run under LockManager.Lock(this), as do Serialize
 * and Deserialize. Deserialize reads fields in exactly the order Serialize writes them, and skips
 * the fields a stream's version predates so they keep their defaults.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using BelneLin.Common;
using BelneLin.Policies.Geofencing;

namespace CylaVan.Objects.Policy.Geofencing
{
	public class GeofencingRule : ISerializableObject
	{
		/// <summary>
		/// Written as the first byte of every serialized rule; Deserialize checks it to skip fields
		/// added after the stream's version, so any new field must be appended at the end and this
		/// number raised.
		/// </summary>
		const byte C_VERSION = 6;

		static int s_nextListId;

		int m_id;
		string m_name = string.Empty;
		string m_description = string.Empty;
		bool m_enabled = true;
		bool m_autoResetAlarm;

		PolicyNotification m_noteNotification = new PolicyNotification();

		bool m_speedEnabled;
		bool m_speedSendAlarm = true;
		SpeedControlMode m_speedMode = SpeedControlMode.Everywhere;
		bool m_controlMaxSpeed;
		int m_speedMaxSpeed = 60;
		bool m_controlIdleTime;
		TimeSpan m_speedIdleTime = TimeSpan.FromSeconds(90);
		PolicyNotification m_speedNotification = new PolicyNotification();

		bool m_regionsEnabled = true;
		bool m_regionSendAlarm = true;
		RegionControlMode m_regionMode = RegionControlMode.NoLeaveAll;
		bool m_regionControlAll = true;
		PolicyNotification m_regionChangeNotification = new PolicyNotification();
		/// <summary>
		/// Used as a set: each entry maps an id to itself, so keys stay unique and come out in
		/// ascending order.
		/// </summary>
		SortedList<int, int> m_selectedRegions = new SortedList<int, int>();

		bool m_loneWorkerEnabled;
		bool m_loneWorkerControlAll = true;
		SortedList<int, int> m_selectedLoneWorkers = new SortedList<int, int>();

		List<DayOfWeek> m_daysOfWeek = new List<DayOfWeek>();
		/// <summary>
		/// Both default to DateTime.MinValue and are saved as raw ticks, so their DateTimeKind
		/// isn't kept.
		/// </summary>
		DateTime m_startTime = DateTime.MinValue;
		DateTime m_endTime = DateTime.MinValue;

		SortedList<int, int> m_selectedDevices = new SortedList<int, int>();
		bool m_devicesControlAll = true;

		public GeofencingRule()
		{
			// Each new rule takes the next value of a shared counter, so ids are unique only
			// within this process; deserialized rules keep their stored id and move the counter
			// past it.
			m_id = s_nextListId = ++s_nextListId;
		}

		/// <summary>
		/// Field initializers run before this body, so fields that an older stream version doesn't
		/// carry keep their declared defaults; the id comes from the stream, not from the counter.
		/// </summary>
		public GeofencingRule(BinaryReader reader)
		{
			Deserialize(reader);
		}

		public int ID
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		public bool AutoResetAlarm
		{
			get { return m_autoResetAlarm; }
			set { m_autoResetAlarm = value; }
		}

		public PolicyNotification NoteNotification
		{
			get { return m_noteNotification; }
			set { m_noteNotification = value; }
		}

		public bool SpeedEnabled
		{
			get { return m_speedEnabled; }
			set { m_speedEnabled = value; }
		}

		public bool SpeedSendAlarm
		{
			get { return m_speedSendAlarm; }
			set { m_speedSendAlarm = value; }
		}

		public SpeedControlMode SpeedMode
		{
			get { return m_speedMode; }
			set { m_speedMode = value; }
		}

		public bool ControlMaxSpeed
		{
			get { return m_controlMaxSpeed; }
			set { m_controlMaxSpeed = value; }
		}

		public int SpeedMaxSpeed
		{
			get { return m_speedMaxSpeed; }
			set { m_speedMaxSpeed = value; }
		}

		public bool ControlIdleTime
		{
			get { return m_controlIdleTime; }
			set { m_controlIdleTime = value; }
		}
		public TimeSpan SpeedIdleTime
		{
			get { return m_speedIdleTime; }
			set { m_speedIdleTime = value; }
		}

		public PolicyNotification SpeedNotification
		{
			get { return m_speedNotification; }
			set { m_speedNotification = value; }
		}

		public bool RegionsEnabled
		{
			get { return m_regionsEnabled; }
			set { m_regionsEnabled = value; }
		}

		public bool LoneWorkersEnabled
		{
			get { return m_loneWorkerEnabled; }
			set { m_loneWorkerEnabled = value; }
		}

		public bool RegionSendAlarm
		{
			get { return m_regionSendAlarm; }
			set { m_regionSendAlarm = value; }
		}

		public RegionControlMode RegionMode
		{
			get { return m_regionMode; }
			set { m_regionMode = value; }
		}

		public bool RegionControlAll
		{
			get { return m_regionControlAll; }
			set { m_regionControlAll = value; }
		}

		public PolicyNotification RegionChangeNotification
		{
			get { return m_regionChangeNotification; }
			set { m_regionChangeNotification = value; }
		}

		public SortedList<int, int> SelectedRegions
		{
			get { return m_selectedRegions; }
			set { m_selectedRegions = value; }
		}

		/// <summary>
		/// Answers from the selected-region set alone; RegionControlAll isn't consulted here.
		/// </summary>
		public bool IsRegionProcessing(int regionId)
		{
			bool result;
			using (LockManager.Lock(this))
			{
				result = m_selectedRegions.ContainsKey(regionId);
			}
			return result;
		}

		public void ClearRegions()
		{
			using (LockManager.Lock(this))
			{
				m_selectedRegions.Clear();
			}
		}

		/// <summary>
		/// Adding an id that is already present does nothing, so repeated calls, including those
		/// from Deserialize, leave one entry.
		/// </summary>
		public void AddRegion(int regionId)
		{
			using (LockManager.Lock(this))
			{
				if (!m_selectedRegions.ContainsKey(regionId))
					m_selectedRegions.Add(regionId, regionId);
			}
		}

		public void RemoveRegion(int regionId)
		{
			using (LockManager.Lock(this))
			{
				if (m_selectedRegions.ContainsKey(regionId))
					m_selectedRegions.Remove(regionId);
			}
		}

		public bool LoneWorkerControlAll
		{
			get { return m_loneWorkerControlAll; }
			set { m_loneWorkerControlAll = value; }
		}

		public SortedList<int, int> SelectedLoneWorkers
		{
			get { return m_selectedLoneWorkers; }
			set { m_selectedLoneWorkers = value; }
		}

		public bool IsLoneWorkerProcessing(int loneWorkerId)
		{
			bool result;
			using (LockManager.Lock(this))
			{
				result = m_selectedLoneWorkers.ContainsKey(loneWorkerId);
			}
			return result;
		}

		public void ClearLoneWorkers()
		{
			using (LockManager.Lock(this))
			{
				m_selectedLoneWorkers.Clear();
			}
		}

		public void AddLoneWorker(int loneWorkerId)
		{
			using (LockManager.Lock(this))
			{
				if (!m_selectedLoneWorkers.ContainsKey(loneWorkerId))
					m_selectedLoneWorkers.Add(loneWorkerId, loneWorkerId);
			}
		}

		public bool StoppedBySchedule { get; set; }
		public bool UseScheduler { get; set; }

		public List<DayOfWeek> DaysOfWeek { get { return m_daysOfWeek; } }
		public DateTime StartTime { get { return m_startTime; } set { m_startTime = value; } }
		public DateTime EndTime { get { return m_endTime; } set { m_endTime = value; } }

		/// <summary>
		/// Returns a new list of the device ids in ascending order; changing it doesn't change the
		/// rule.
		/// </summary>
		public List<int> GetSelectedDevices()
		{
			var list = new List<int>(m_selectedDevices.Keys);
			return list;
		}

		public bool DevicesControlAll
		{
			get { return m_devicesControlAll; }
			set { m_devicesControlAll = value; }
		}

		/// <summary>
		/// True for any id while DevicesControlAll is set; otherwise only for ids in the selected
		/// set. For example, with control-all off and devices {3, 7}, id 5 gives false.
		/// </summary>
		public bool IsDeviceProcessing(int deviceId)
		{
			bool result;
			using (LockManager.Lock(this))
			{
				result = m_devicesControlAll || m_selectedDevices.ContainsKey(deviceId);
			}
			return result;
		}

		public void ClearDevices()
		{
			using (LockManager.Lock(this))
			{
				m_selectedDevices.Clear();
			}
		}

		public void AddDevice(int deviceId)
		{
			using (LockManager.Lock(this))
			{
				if (!m_selectedDevices.ContainsKey(deviceId))
					m_selectedDevices.Add(deviceId, deviceId);
			}
		}

		public void RemoveDevice(int deviceId)
		{
			using (LockManager.Lock(this))
			{
				if (m_selectedDevices.ContainsKey(deviceId))
					m_selectedDevices.Remove(deviceId);
			}
		}

		/// <summary>
		/// Layout order is the header fields and note notification, then the speed block, region
		/// block, devices and lone workers, then the schedule; Deserialize must read in this same
		/// order.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			using (LockManager.Lock(this))
			{
				writer.Write(C_VERSION);
				writer.Write(m_id);
				writer.Write(m_name);
				writer.Write(m_description);
				writer.Write(m_enabled);
				writer.Write(m_autoResetAlarm);		// V3

				m_noteNotification.Serialize(writer);

				{
					writer.Write(m_speedEnabled);
					writer.Write((byte)m_speedMode);
					writer.Write(m_controlMaxSpeed);			// V5
					writer.Write(m_speedMaxSpeed);
					writer.Write(m_controlIdleTime);			// V5
					// Stored as whole seconds in two bytes, so a fractional idle time such as 90.7
					// s is written as 90.
					writer.Write((UInt16)m_speedIdleTime.TotalSeconds);
					writer.Write(m_speedSendAlarm);		// V2
					m_speedNotification.Serialize(writer);
				}

				{
					writer.Write(m_regionsEnabled);		// V2
					writer.Write((byte)m_regionMode);
					writer.Write(m_regionSendAlarm);		// V2
					writer.Write(m_regionControlAll);
					m_regionChangeNotification.Serialize(writer);
					// Each set is written as an Int32 count followed by that many Int32 ids in
					// ascending key order.
					writer.Write(m_selectedRegions.Count);
					foreach(int regionId in m_selectedRegions.Keys)
						writer.Write(regionId);
				}

				writer.Write(m_devicesControlAll);
				writer.Write(m_selectedDevices.Count);
				foreach(int deviceId in m_selectedDevices.Keys)
					writer.Write(deviceId);

				writer.Write(m_loneWorkerEnabled);		// V4
				writer.Write(m_loneWorkerControlAll);
				writer.Write(m_selectedLoneWorkers.Count);
				foreach (int loneWorkerId in m_selectedLoneWorkers.Keys)
					writer.Write(loneWorkerId);

				// V6
				writer.Write(StoppedBySchedule);
				writer.Write(UseScheduler);
				writer.Write(StartTime.Ticks);
				writer.Write(EndTime.Ticks);
				// Packs the days into one byte, with bit n for DayOfWeek value n (Sunday 0 to
				// Saturday 6); for example, Monday and Friday give 2 | 32 = 34. A day listed twice
				// sets the same bit once.
				byte daysOfWeek = 0;
				foreach (var day in m_daysOfWeek)
					daysOfWeek |= (byte)(1 << (int)day);
				writer.Write(daysOfWeek);
			}
		}

		public void Deserialize(BinaryReader reader)
		{
			using (LockManager.Lock(this))
			{
				// Each field present since the first format is read unconditionally; the others
				// are read only when version is at least the one that added them.
				var version = reader.ReadByte();
				m_id = reader.ReadInt32();
				// Keeps the shared counter ahead of loaded ids, so a rule created afterwards gets
				// a larger id than any rule read so far.
				if (m_id > s_nextListId)
					s_nextListId = m_id;
				m_name = reader.ReadString();
				m_description = reader.ReadString();
				m_enabled = reader.ReadBoolean();
				if (version >= 3)
					m_autoResetAlarm = reader.ReadBoolean();	// V3

				m_noteNotification = new PolicyNotification(reader);

				{ //  speed options
					m_speedEnabled = reader.ReadBoolean();
					m_speedMode = (SpeedControlMode)reader.ReadByte();
					// Streams before version 5 have no separate max-speed flag, so it follows
					// SpeedEnabled.
					if (version >= 5)
						m_controlMaxSpeed = reader.ReadBoolean();			// V5
					else
						m_controlMaxSpeed = m_speedEnabled;
					m_speedMaxSpeed = reader.ReadInt32();
					// Before version 5 neither the idle flag nor the idle time is stored, so they
					// keep their defaults of false and 90 seconds.
					if (version >= 5)
					{
						m_controlIdleTime = reader.ReadBoolean();			// V5
						m_speedIdleTime = TimeSpan.FromSeconds(reader.ReadUInt16());
					}

					if (version >= 2)
						m_speedSendAlarm = reader.ReadBoolean();	// V2

					m_speedNotification = new PolicyNotification(reader);
				}

				{ // Regions options
					if (version >= 2)
						m_regionsEnabled = reader.ReadBoolean();			// V2
					m_regionMode = (RegionControlMode)reader.ReadByte();
					if (version >= 2)
						m_regionSendAlarm = reader.ReadBoolean();	// V2
					m_regionControlAll = reader.ReadBoolean();
					m_regionChangeNotification = new PolicyNotification(reader);
					// Ids go through AddRegion, so the lock is taken per id and duplicate ids in
					// the stream collapse into one entry.
					int n = reader.ReadInt32();
					for (int i = 0; i < n; ++i)
						AddRegion(reader.ReadInt32());
				}


				m_devicesControlAll = reader.ReadBoolean();
				int cnt = reader.ReadInt32();
				for (int i = 0; i < cnt; ++i)
					AddDevice(reader.ReadInt32());

				// Version 4 added the lone-worker block; older streams leave the current
				// lone-worker values untouched.
				if (version >= 4)
				{ // Lone worker
					m_loneWorkerEnabled = reader.ReadBoolean();
					m_loneWorkerControlAll = reader.ReadBoolean();
					int n = reader.ReadInt32();
					for (int i = 0; i < n; ++i)
						AddLoneWorker(reader.ReadInt32());
				}

				if (version >= 6)
				{
					StoppedBySchedule = reader.ReadBoolean();
					UseScheduler = reader.ReadBoolean();
					// Ticks are rebuilt without the original DateTimeKind, so the times come back
					// as Unspecified.
					StartTime = new DateTime(reader.ReadInt64());
					EndTime = new DateTime(reader.ReadInt64());
					var daysOfWeek = reader.ReadByte();
					// The day list is emptied first so that the bitmask replaces it; days are then
					// added in DayOfWeek order, Sunday first, whatever order they were saved in.
					m_daysOfWeek.Clear();
					foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
					{
						if ((daysOfWeek & (byte)(1 << (int)day)) != 0)
						{
							m_daysOfWeek.Add(day);
						}
					}
				}
			}
		}
	}
}
