/*
 * Describes when a scheduled task runs: an optional date range, weekday entries, and either an
 * interval window with a step or a fixed list of times of day. It is stored as database columns,
 * with UTC clock digits relabelled as local, and as a versioned binary stream whose reader also
 * accepts older layouts. CalcNextTime walks day by day from the start date or today and returns
 * the earliest future slot, or MinValue if there is none.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.IO;
using BelneLin.Database;
using BelneLin.TimeInterval;
using GALVETIX.Time;

namespace CylaVan.Objects.SheduledTasks
{
	public class ScheduleInfo
	{
		const byte C_VERSION = 4;

		public enum SchedulerType : byte
		{
			Interval = 0,
			TimeList
		}
		#region Private Fields
		/// <summary>
		/// MinValue means no bound. The database form stores it as NULL, and CalcNextTime then
		/// starts from today or searches without a stop date.
		/// </summary>
		private DateTimeEx m_startDate = DateTimeEx.MinValue;
		private DateTimeEx m_stopDate = DateTimeEx.MinValue;
		/// <summary>
		/// An empty list means every day in CalcNextTime.
		/// </summary>
		private List<DayInterval> m_daysOfWeek = new List<DayInterval>();

		private SchedulerType m_type;
		private DateTimeEx m_startTime;
		private DateTimeEx m_stopTime;
		private TimeSpan m_timeInterval = new TimeSpan(1, 0, 0);
		private List<DateTimeEx> m_timeList;
		#endregion //Private Fields

		#region CTOR
		public ScheduleInfo()
		{ }

		public ScheduleInfo(BinaryReader reader)
		{
			Deserialize(reader);
		}

		public ScheduleInfo(DbDataReader reader)
		{
			Deserialize(reader);
		}
		#endregion //CTOR

		#region Serialization

		/// <summary>
		/// Nullable date columns become MinValue. schedule_days_of_week is a bitmask with bit n for
		/// DayOfWeek n; for example, 0x41 sets bits 0 and 6, Sunday and Saturday.
		/// </summary>
		public void Deserialize(DbDataReader reader)
		{
			if (reader.IsDBNull(reader.GetOrdinal("schedule_date_start")))
			{
				m_startDate = DateTimeEx.MinValue;
			}
			else
			{
				m_startDate = deserializeLocalAsUtc(reader, "schedule_date_start");
			}
			if (reader.IsDBNull(reader.GetOrdinal("schedule_date_stop")))
			{
				m_stopDate = DateTimeEx.MinValue;
			}
			else
			{
				m_stopDate = deserializeLocalAsUtc(reader, "schedule_date_stop");
			}

			byte daysOfWeek = Convert.ToByte(reader["schedule_days_of_week"]);
			List<DayOfWeek> localDaysOfWeek = new List<DayOfWeek>();

			m_daysOfWeek.Clear();
			foreach (DayOfWeek dayOfWeek in Enum.GetValues(typeof(DayOfWeek)))
			{
				if ((daysOfWeek & (byte)(1 << (int)dayOfWeek)) != 0)
				{
					localDaysOfWeek.Add(dayOfWeek);
				}
			}
			m_type = (SchedulerType)Convert.ToByte(reader["schedule_type"]);
			switch (m_type)
			{
				case SchedulerType.Interval:
					if (reader.IsDBNull(reader.GetOrdinal("schedule_time_start")))
					{
						m_startTime = DateTimeEx.MinValue;
					}
					else
					{
						m_startTime = deserializeLocalAsUtc(reader, "schedule_time_start");
					}
					if (reader.IsDBNull(reader.GetOrdinal("schedule_time_stop")))
					{
						m_stopTime = DateTimeEx.MinValue;
					}
					else
					{
						m_stopTime = deserializeLocalAsUtc(reader, "schedule_time_stop");
					}
					// The column holds ticks of 100 ns; for example, 36,000,000,000 is one hour.
					m_timeInterval = new TimeSpan(Convert.ToInt64(reader["schedule_time_interval"]));
					foreach (var localDayOfWeek in localDaysOfWeek)
					{
						var dayInterval = new DayInterval(localDayOfWeek);
						m_daysOfWeek.Add(dayInterval);
					}
					break;
				case SchedulerType.TimeList:
					m_timeList = stringToTimeList(Convert.ToString(reader["schedule_time_list"]));
					foreach (var localDayOfWeek in localDaysOfWeek)
					{
						var dayInterval = new DayInterval(localDayOfWeek);
						m_daysOfWeek.Add(dayInterval);
					}
					break;
			}
		}

		/// <summary>
		/// Keeps the wall-clock fields read from the column but labels them UTC, so a stored 09:30
		/// becomes 09:30 UTC. serializeUtcAsLocal reverses this on write, and the sub-second part
		/// is dropped.
		/// </summary>
		private DateTimeEx deserializeLocalAsUtc(DbDataReader reader, string name)
		{
			var val = DateTimeEx.Deserialize(reader, name);
			return new DateTimeEx(val.LocalDateTime.Year,
				val.LocalDateTime.Month,
				val.LocalDateTime.Day,
				val.LocalDateTime.Hour,
				val.LocalDateTime.Minute,
				val.LocalDateTime.Second,
				DateTimeExKind.Utc);
		}

		private DateTimeEx serializeUtcAsLocal(DateTimeEx value)
		{
			return new DateTimeEx(value.UtcDateTime.Year,
				value.UtcDateTime.Month,
				value.UtcDateTime.Day,
				value.UtcDateTime.Hour,
				value.UtcDateTime.Minute,
				value.UtcDateTime.Second,
				DateTimeExKind.Local);
		}

		/// <summary>
		/// Parameter names match the columns Deserialize(DbDataReader) reads. The other type's
		/// columns are set to DBNull, so a row that changes type keeps no old values.
		/// </summary>
		public void Serialize(TrboCommand command)
		{
			if (m_startDate == DateTimeEx.MinValue)
			{
				command.AddParameter( "@schedule_date_start", DBNull.Value);
			}
			else
			{
				command.AddParameter( "@schedule_date_start", serializeUtcAsLocal(m_startDate));
			}
			if (m_stopDate == DateTimeEx.MinValue)
			{
				command.AddParameter( "@schedule_date_stop", DBNull.Value);
			}
			else
			{
				command.AddParameter( "@schedule_date_stop", serializeUtcAsLocal(m_stopDate));
			}

			byte daysOfWeek = 0;
			// Weekdays from DayInterval.GetLocalDaysOfWeek set bit (int)DayOfWeek, the layout the
			// reader decodes; for example, Monday and Friday give 2 | 32 = 34.
			foreach (var localDayOfWeek in DayInterval.GetLocalDaysOfWeek(m_daysOfWeek))
			{
				daysOfWeek |= (byte)(1 << (int)localDayOfWeek);
			}
			command.AddParameter( "@schedule_days_of_week", daysOfWeek);
			command.AddParameter( "@schedule_type", (byte)m_type);
			switch (m_type)
			{
				case SchedulerType.Interval:
					command.AddParameter( "@schedule_time_start", serializeUtcAsLocal(m_startTime));
					command.AddParameter( "@schedule_time_stop", serializeUtcAsLocal(m_stopTime));
					command.AddParameter( "@schedule_time_interval", m_timeInterval.Ticks);
					command.AddParameter( "@schedule_time_list", DBNull.Value);
					break;

				case SchedulerType.TimeList:
					command.AddParameter( "@schedule_time_start", DBNull.Value);
					command.AddParameter( "@schedule_time_stop", DBNull.Value);
					command.AddParameter( "@schedule_time_interval", DBNull.Value);
					command.AddParameter( "@schedule_time_list", timeListToString(m_timeList));
					break;
			}
		}


		/// <summary>
		/// Layout: version byte, start and stop dates, Int32 count of DayInterval entries, type
		/// byte, then either start time, stop time and interval ticks, or a byte count and the
		/// times. Deserialize reads this through its newest-version branches.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write(C_VERSION);

			writer.Write(m_startDate);
			writer.Write(m_stopDate);

			writer.Write(m_daysOfWeek.Count);
			foreach (var dayInterval in m_daysOfWeek)
			{
				dayInterval.Serialize(writer);
			}

			writer.Write((byte)m_type);
			switch (m_type)
			{
				case SchedulerType.Interval:
					writer.Write(m_startTime);
					writer.Write(m_stopTime);
					writer.Write(m_timeInterval.Ticks);
					break;

				case SchedulerType.TimeList:
					// The count is a single byte, matching ReadByte in both binary readers, so
					// this field can express at most 255 times.
					writer.Write((byte)m_timeList.Count);
					foreach (var time in m_timeList)
					{
						writer.Write(time);
					}
					break;
			}
		}

		/// <summary>
		/// Reads the unversioned layout: dates packed as uint and read as Local by intToDateOld, a
		/// weekday bitmask, times packed as ushort, and the interval as Int16 minutes, so 90 gives
		/// 1 h 30 min.
		/// </summary>
		public void DeserializeNoVersion(BinaryReader reader)
		{
			m_startDate = intToDateOld(reader.ReadUInt32());
			m_stopDate = intToDateOld(reader.ReadUInt32());
			byte daysOfWeek = reader.ReadByte();

			m_daysOfWeek.Clear();

			List<DayOfWeek> localDaysOfWeek = new List<DayOfWeek>();
			foreach (DayOfWeek dayOfWeek in Enum.GetValues(typeof(DayOfWeek)))
			{
				if ((daysOfWeek & (byte)(1 << (int)dayOfWeek)) != 0)
				{
					localDaysOfWeek.Add(dayOfWeek);
				}
			}
			
			m_type = (SchedulerType)reader.ReadByte();
			switch (m_type)
			{
				case SchedulerType.Interval:
					m_startTime = shortToTime(reader.ReadUInt16());
					m_stopTime = shortToTime(reader.ReadUInt16());
					m_timeInterval = new TimeSpan(0, (int)reader.ReadInt16(), 0);
					foreach (var localDayOfWeek in localDaysOfWeek)
					{
						var dayInterval = new DayInterval(localDayOfWeek);
						m_daysOfWeek.Add(dayInterval);
					}
					break;

				case SchedulerType.TimeList:
					m_timeList = new List<DateTimeEx>();
					int c = reader.ReadByte();
					for (int i = 0; i < c; i++)
					{
						m_timeList.Add(shortToTime(reader.ReadUInt16()));
					}
					foreach (var localDayOfWeek in localDaysOfWeek)
					{
						var dayInterval = new DayInterval(localDayOfWeek);
						m_daysOfWeek.Add(dayInterval);
					}
					break;
			}
		}

		/// <summary>
		/// The version byte picks each section's format. Above 3, dates are DateTimeEx; otherwise
		/// they are packed uints read as UTC. Below 3, weekdays are a bitmask; otherwise they are a
		/// counted DayInterval list. Below 2, times are packed ushorts.
		/// </summary>
		public void Deserialize(BinaryReader reader)
		{
			byte version = reader.ReadByte();
			if (version > 3)
			{
				m_startDate = reader.ReadDateTimeEx(false);
				m_stopDate = reader.ReadDateTimeEx(false);
			}
			else
			{
				m_startDate = intToDate(reader.ReadUInt32());
				m_stopDate = intToDate(reader.ReadUInt32());
			}
			m_daysOfWeek.Clear();

			List<DayOfWeek> localDaysOfWeek = new List<DayOfWeek>();
			if (version < 3)
			{
				byte daysOfWeek = reader.ReadByte();
				foreach (DayOfWeek dayOfWeek in Enum.GetValues(typeof(DayOfWeek)))
				{
					if ((daysOfWeek & (byte)(1 << (int)dayOfWeek)) != 0)
					{
						localDaysOfWeek.Add(dayOfWeek);
					}
				}
			}
			else
			{
				int c = reader.ReadInt32();
				for (int i = 0; i < c; i++)
				{
					var dayInterval = DayInterval.Deserialize(reader);
					m_daysOfWeek.Add(dayInterval);
				}
			}
			
			m_type = (SchedulerType)reader.ReadByte();
			switch (m_type)
			{
				case SchedulerType.Interval:
					if (version < 2)
					{
						m_startTime = shortToTime(reader.ReadUInt16());
						m_stopTime = shortToTime(reader.ReadUInt16());
					}
					else
					{
						m_startTime = reader.ReadDateTimeEx(false);
						m_stopTime = reader.ReadDateTimeEx(false);
					}
					m_timeInterval = new TimeSpan(reader.ReadInt64());
					// For the bitmask layouts the entries are built inside each type branch, so an
					// unknown type byte leaves the list empty.
					if (version < 3)
					{
						foreach (var localDayOfWeek in localDaysOfWeek)
						{
							var dayInterval = new DayInterval(localDayOfWeek);
							m_daysOfWeek.Add(dayInterval);
						}
					}
					
					break;

				case SchedulerType.TimeList:
					m_timeList = new List<DateTimeEx>();
					int c = reader.ReadByte();
					for (int i = 0; i < c; i++)
					{
						if (version < 2)
						{
							m_timeList.Add(shortToTime(reader.ReadUInt16()));
						}
						else
						{
							m_timeList.Add(reader.ReadDateTimeEx(false));
						}
					}
					if (version < 3)
					{
						foreach (var localDayOfWeek in localDaysOfWeek)
						{
							var dayInterval = new DayInterval(localDayOfWeek);
							m_daysOfWeek.Add(dayInterval);
						}
					}
					
					break;
			}
		}
		#endregion //Serialization

		#region Public
		public DateTimeEx StartDate
		{
			get { return m_startDate; }
			set { m_startDate = value; }
		}

		public DateTimeEx StopDate
		{
			get { return m_stopDate; }
			set { m_stopDate = value; }
		}

		/// <summary>
		/// Получить дни недели по локальному времени
		/// </summary>
		public List<DayInterval> DaysOfWeek
		{
			get { return m_daysOfWeek; }
		}

		public SchedulerType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public DateTimeEx StartTime
		{
			get { return m_startTime; }
			set { m_startTime = value; }
		}

		public DateTimeEx StopTime
		{
			get { return m_stopTime; }
			set { m_stopTime = value; }
		}

		public TimeSpan TimeInterval
		{
			get { return m_timeInterval; }
			set { m_timeInterval = value; }
		}

		public List<DateTimeEx> TimeList
		{
			get { return m_timeList; }
			set { m_timeList = value; }
		}

		/// <summary>
		/// Находим ближайшую дату запуска задачи
		/// </summary>
		/// <returns></returns>
		public DateTimeEx CalcNextTime()
		{
			// A zero step would never advance the interval loop, and a negative one would walk
			// backward, so the step is forced to one second and kept in the field.
			if (m_timeInterval.Ticks <= 0)
			{
				m_timeInterval = new TimeSpan(0, 0, 1);
			}
			DateTimeEx now = DateTimeEx.Now;
			DateTime date;
			if (m_startDate != DateTimeEx.MinValue)
			{
				if (m_startDate.UtcDateTime.Date > now.LocalDateTime.Date)
				{
					date = (DateTime)(DateTimeEx)m_startDate.UtcDateTime.Date;
				}
				else
				{
					date = (DateTime)DateTimeEx.Today;
				}
			}
			else
			{
				date = (DateTime)DateTimeEx.Today;
			}
			DateTime.SpecifyKind(date, DateTimeKind.Local);
			// No stop date means searching without a stop-date bound; every weekday recurs within
			// the following week, so a week with no future slot means none will ever come.
			DateTime stopDate = m_stopDate == DateTimeEx.MinValue ? DateTime.MaxValue : m_stopDate.UtcDateTime.Date;
			DateTime.SpecifyKind(stopDate, DateTimeKind.Local);
			// Checks date through date+7 inclusive: at most eight days, and fewer when stopDate
			// comes first.
			DateTime lastDate = date.AddDays(7);
			while (date <= stopDate && date <= lastDate)
			{
				// The weekday test compares date.DayOfWeek with the UTC weekdays that
				// DayInterval.GetUtcDaysOfWeek derives from the entries.
				if (m_daysOfWeek.Count <= 0 || DayInterval.GetUtcDaysOfWeek(m_daysOfWeek).Contains(date.DayOfWeek))
				{
					List<DateTimeEx> stops = new List<DateTimeEx>();
					switch (m_type)
					{
						case SchedulerType.Interval:
							DateTime start = date.Add(m_startTime.UtcDateTime.TimeOfDay);
							DateTime stop = date.Add(m_stopTime.UtcDateTime.TimeOfDay);
							// A stop at or before the start means the window crosses midnight; for
							// example, 22:00 to 02:00 runs from 22:00 on date to 02:00 the next
							// day.
							if (stop <= start)
								stop = stop.AddDays(1);
							// A window reaching past the day after stopDate is trimmed to midnight
							// at the start of its own day. With stop date D, a 22:00 to 02:00
							// window on D ends at 00:00 of D+1.
							if (stopDate != DateTime.MaxValue && stop > stopDate.AddDays(1))
								stop = stop.Date;
							// Each slot's time of day is added back to date, so slots after
							// midnight land on the same day. For example, 22:00 to 02:00 hourly
							// gives 22:00, 23:00, 00:00, 01:00 and 02:00 of date.
							for (DateTime i = start; i <= stop; i = i.Add(m_timeInterval))
							{
								stops.Add((DateTimeEx)date.Add(i - i.Date));
							}
							break;

						case SchedulerType.TimeList:
							foreach (DateTimeEx time in m_timeList)
							{
								stops.Add((DateTimeEx)date.Add(time.UtcDateTime.TimeOfDay));
							}
							break;
					}
					// Sorting makes the first slot later than the current time the earliest one.
					// The clock is read again for each comparison rather than reusing now.
					stops.Sort();
					foreach (var time in stops)
					{
						if (time > DateTimeEx.Now)
						{
							return time;
						}
					}
				}
				date = date.AddDays(1);
			}
			return DateTimeEx.MinValue;
		}
		#endregion //Public

		#region Private
		/// <summary>
		/// The high byte is hours and the low byte minutes, applied to today's UTC date; for
		/// example, 0x0E1E gives 14:30.
		/// </summary>
		private DateTimeEx shortToTime(ushort time)
		{
			return (DateTimeEx)DateTimeEx.Today.UtcDateTime.Date.AddHours(time >> 8).AddMinutes(time & 0xFF);
		}

		/// <summary>
		/// The upper 16 bits hold the year, the next 8 the month and the low 8 the day.
		/// intToDateOld uses the same packing but returns a Local value.
		/// </summary>
		private DateTimeEx intToDate(uint date)
		{
			return new DateTimeEx((int)((date >> 16) & 0xFFFF), (int)((date >> 8) & 0xFF), (int)(date & 0xFF), DateTimeExKind.Utc);
		}

		private DateTimeEx intToDateOld(uint date)
		{
			return new DateTimeEx((int)((date >> 16) & 0xFFFF), (int)((date >> 8) & 0xFF), (int)(date & 0xFF), DateTimeExKind.Local);
		}

		/// <summary>
		/// Parts are split on commas or semicolons and must be integer hours:minutes; other parts
		/// are skipped. For example, 8:05;x;17:30 gives 08:05 and 17:30 on today's UTC date.
		/// </summary>
		private List<DateTimeEx> stringToTimeList(string time)
		{
			List<DateTimeEx> list = new List<DateTimeEx>();
			string[] parts = time.Split(',', ';');
			foreach (string part in parts)
			{
				string[] values = part.Split(':');
				int v1, v2;
				if (values.Length == 2 && Int32.TryParse(values[0], out v1) && Int32.TryParse(values[1], out v2))
				{
					list.Add(new DateTimeEx(DateTimeEx.Now.UtcDateTime.Date).AddHours(v1).AddMinutes(v2));
				}
			}
			return list;
		}

		/// <summary>
		/// Hours and minutes are written unpadded and comma-joined, for example 8:5,17:30, which
		/// stringToTimeList parses back. An empty list gives an empty string.
		/// </summary>
		private string timeListToString(List<DateTimeEx> list)
		{
			string res = String.Empty;
			foreach (var dateTime in list)
			{
				if (res != String.Empty)
					res += ",";
				res += dateTime.UtcDateTime.Hour + ":" + dateTime.UtcDateTime.Minute;
			}
			return res;
		}
		#endregion //Private
	}
}
