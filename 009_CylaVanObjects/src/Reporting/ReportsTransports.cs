/*
 * Defines the parameters of period reports limited to a selection of devices, along with three
 * such reports. Each class saves its own fields to a binary stream after its base class's fields
 * and reads them back in the same order. ReportByPeriodAndDevices writes its own one-byte layout
 * version before its lists, so its layout can change independently of the report class's
 * ParamVersion. TelemetryReport fills address text into finished records on a queued work item
 * before running the base finish step. DevicesIdleTimeReport keeps its speed threshold in metric
 * units.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using CylaVan.Objects.Custom;
using GALVETIX.Logger;
using BelneLin.Common;
using BelneLin.Reporting;
using GALVETIX.Localization;
using BelneLin.Logic.Utils;
using BelneLin.Helpers;
using System.Threading;
using CylaVan.Objects.Reports.Filters;

namespace CylaVan.Objects.Reporting
{
	/// <summary>
	/// Base class for reports that select devices by id list, logical group list, device group list
	/// or a name filter. The subclasses call base.WriteParams and base.ReadParams first, so these
	/// fields come before their own.
	/// </summary>
	public abstract class ReportByPeriodAndDevices : ReportByPeriodBase
	{
		/// <summary>
		/// Layout version of this class's own fields. WriteParams writes it as a single byte and
		/// ReadParams checks it, independently of the subclass's ParamVersion.
		/// </summary>
		private const byte C_VERSION = 2;
		// параметры

		/// <summary>
		/// Уникальные идентификаторы устройств
		/// </summary>
		public List<int> Devices { get; set; } = new List<int>();

		/// <summary>
		/// Схемы 
		/// </summary>
		public List<int> LogicalGroups { get; set; } = new List<int>();

		/// <summary>
		/// Фильтр (Узор для обьектов)
		/// </summary>
		public string DevicesFilter { get; set; } = string.Empty;

		/// <summary>
		/// Группы устройств
		/// </summary>
		public List<int> DeviceGroups { get; set; } = new List<int>();

		protected ReportByPeriodAndDevices(ReportEnum reportType, String reportName) : base(reportType, reportName)
		{
		}

		protected ReportByPeriodAndDevices(BinaryReader reader) : base(reader)
		{
		}

		/// <summary>
		/// True when at least one of the four criteria is set; a null or empty DevicesFilter does
		/// not count.
		/// </summary>
		public bool IsSomethingSelected()
		{
			return Devices.Count != 0 || LogicalGroups.Count != 0 || DeviceGroups.Count != 0 || !string.IsNullOrEmpty(DevicesFilter);
		}


		public override void WriteParams(BinaryWriter writer)
		{
			base.WriteParams(writer);

			// The layout byte goes first so that ReadParams can tell whether DeviceGroups follows
			// the filter string.
			writer.Write(C_VERSION);
			writer.Write(this.Devices);
			writer.Write(this.LogicalGroups);
			writer.Write(DevicesFilter);
			writer.Write(DeviceGroups);
		}

		public override void ReadParams(BinaryReader reader, Int16 version)
		{
			base.ReadParams(reader, version);

			// Data with a ParamVersion below 1 has only an Int32-counted device id list and no
			// layout byte. Reading stops after it, and the other lists keep their values.
			if (version < 1)
			{
				//obsolete
				var deviceCount = reader.ReadInt32();
				this.Devices.Clear();

				for (Int32 i = 0; i < deviceCount; i++)
				{
					Int32 device;

					device = reader.ReadInt32();

					this.Devices.Add(device);
				}

				return;
			}

			// From here the layout byte sets the format. With c = 1 the data ends after the filter
			// string and DeviceGroups keeps its previous value; with c = 2 the group list follows.
			var c = reader.ReadByte();

			this.Devices = reader.ReadListOfInt32();
			this.LogicalGroups = reader.ReadListOfInt32();
			DevicesFilter = reader.ReadString();

			if (c > 1)
			{
				DeviceGroups = reader.ReadListOfInt32();
			}
			
		}
	}

	/// <summary>
	/// Period report over the device selection with street-name lookup, a detail flag, VIO filters
	/// and a street text. Its ParamVersion 2 adds the last three to the stored layout.
	/// </summary>
	public class TelemetryReport : ReportByPeriodAndDevices
	{
		private const short C_VERSION = 2;
		// параметры
		private bool m_serverInternetAccess = false;
		private bool m_showStreetNames = false;
		private bool m_isDetailed;
		private List<VioFilter> m_vioFilters = new List<VioFilter>();
		private String m_street = String.Empty;

		/// <summary>
		/// Подготовка для работы с сервера
		/// </summary>
		public TelemetryReport(ReportEnum reportType, String reportName) : base(reportType, reportName)
		{
		}
		
		/// <summary>
		/// Подготовка для оператора
		/// </summary>
		public TelemetryReport(BinaryReader reader) : base(reader)
		{
		}
		
		#region PROPERTIES

		public bool ServerInternetAccess
		{
			get { return m_serverInternetAccess; }
			set { m_serverInternetAccess = value; }
		}
		public bool ShowStreetNames
		{
			get { return m_showStreetNames; }
			set { m_showStreetNames = value; }
		}
		/// <summary>
		/// Данные полностью
		/// </summary>
		public bool IsDetailed { get => m_isDetailed; set => m_isDetailed = value; }

		/// <summary>
		/// Фильтр VIO
		/// </summary>
		public List<VioFilter> VioFilters { get => m_vioFilters; set => m_vioFilters = value; }

		/// <summary>
		/// Улица
		/// </summary>
		public string Street { get => m_street; set => m_street = value; }

		#endregion

		// ---------------------------------------------------------------
		protected override void FinishReport()
		{
			// Both the address pass and base.FinishReport run inside the lambda given to
			// ThreadManager.QueueUserWorkItem, so the base step comes only after every record has
			// been visited. Addresses are filled only when street names are wanted and
			// ServerInternetAccess is false.
			ThreadManager.QueueUserWorkItem("TelemetryReport/Finish", () =>
			{
				if (ShowStreetNames && !ServerInternetAccess)
				{
					foreach (var r in GetSingleReportRecordsT())
					{
						if (r is ReportDataRecord rec)
						{
							// Records where either coordinate is DBNull are skipped. The casts
							// require both values to be stored as boxed doubles, because unboxing
							// any other numeric type throws.
							if (rec["latitude"] != DBNull.Value && rec["longitude"] != DBNull.Value)
							{
								var latitude = (double)rec["latitude"];
								var longitude = (double)rec["longitude"];

								// A zero in either coordinate counts as no position, so a record
								// at (0, 37.6) gets no address.
								if (latitude != 0 && longitude != 0)
								{
									// The address found replaces the record's description column.
									// After each lookup that reports Online, the worker sleeps 20
									// ms before moving to the next record.
									rec["description"] = GPSByFilterHelper.GetAddress(latitude, longitude, out bool Online);
									if (Online)
									{
										Thread.Sleep(20);
									}
								}
							}
						}
					}
				}

				base.FinishReport();
			});
		}

		// -----------------------------------------------------------------
		#region Parameters

		//параметры
		public override Int16 ParamVersion => C_VERSION;

		// -----------------------------------------------------------------
		public override void WriteParams(BinaryWriter writer)
		{
			base.WriteParams(writer);

			writer.Write(this.m_showStreetNames);
			writer.Write(m_serverInternetAccess);
			writer.Write(this.m_isDetailed);
			writer.Write(this.m_vioFilters);
			writer.Write(this.m_street);
		}

		public override void ReadParams(BinaryReader reader, Int16 version)
		{
			base.ReadParams(reader, version);

			this.m_showStreetNames = reader.ReadBoolean();
			this.m_serverInternetAccess = reader.ReadBoolean();

			// Version 1 data ends after the two flags, so IsDetailed, VioFilters and Street keep
			// their current values.
			if (version > 1)
			{
				this.m_isDetailed = reader.ReadBoolean();
				this.m_vioFilters = reader.ReadListOfItems<VioFilter>();
				this.m_street = reader.ReadString();
			}	
		}

		#endregion
	}

	/// <summary>
	/// Отчет по времени простоя обьектов
	/// </summary>
	public class DevicesIdleTimeReport : ReportByPeriodAndDevices
	{
		private const short C_VERSION = 2;
		/// <summary>
		/// Idle speed threshold in metric units, 3 by default.
		/// </summary>
		private double m_idleSpeed = 3;
		private bool m_showSpeed = true;

		public DevicesIdleTimeReport(ReportEnum reportType, string reportName) : base(reportType, reportName)
		{
		}

		public DevicesIdleTimeReport(System.IO.BinaryReader reader) : base(reader)
		{
		}

		/// <summary>
		/// Скорость для учета простоя
		/// </summary>
		public Double IdleSpeed
		{
			// The getter converts the stored metric value to the current units and the setter
			// converts back, so the stream always holds the metric number.
			get { return UnitConverter.Speed_MetricToCurrent(m_idleSpeed); }
			set { m_idleSpeed = UnitConverter.Speed_CurrentToMetric(value); }
		}

		/// <summary>
		/// Показывать скорости
		/// </summary>
		public Boolean ShowSpeed
		{
			get => m_showSpeed;
			set => m_showSpeed = value;
		}

		#region Parameters

		//параметры
		public override short ParamVersion => C_VERSION;

		public override void WriteParams(BinaryWriter writer)
		{
			base.WriteParams(writer);

			writer.Write(m_idleSpeed);
			writer.Write(m_showSpeed);
		}

		public override void ReadParams(BinaryReader reader, short version)
		{
			base.ReadParams(reader, version);

			m_idleSpeed = reader.ReadDouble();

			// Version 1 data has no ShowSpeed byte, so the flag keeps its value, which is true on
			// a new instance.
			if (version > 1)
			{
				m_showSpeed = reader.ReadBoolean();
			}
		}

		#endregion
	}

	/// <summary>
	/// Отчет по статусам VIO по фильтру
	/// </summary>
	public class DeviceStatusByFilterReport : ReportByPeriodAndDevices
	{
		private const short C_VERSION = 1;

		public DeviceStatusByFilterReport(ReportEnum reportType, string reportName) : base(reportType, reportName)
		{
		}

		public DeviceStatusByFilterReport(System.IO.BinaryReader reader) : base(reader)
		{
		}

		/// <summary>
		/// Фильтр
		/// </summary>
		public string Filter { get => m_filter; set => m_filter = value; }

		/// <summary>
		/// Статусы для фильтра
		/// </summary>
		public List<DeviceStatusFilter> StatusFilter { get => m_statusFilter; set => m_statusFilter = value; }

		/// <summary>
		/// Показывать примечания
		/// </summary>
		public bool PrintNotes { get => m_printNotes; set => m_printNotes = value; }
		
		/// <summary>
		/// Показывать кординаты
		/// </summary>
		public bool PrintLocation { get => m_printLocation; set => m_printLocation = value; }

		/// <summary>
		/// Показывать ближайшие улицы
		/// </summary>
		public bool ShowStreetNames { get => m_showStreetNames; set => m_showStreetNames = value; }

		/// <summary>
		/// Интернет
		/// </summary>
		public bool ServerInternetAccess { get => m_serverInternetAccess; set => m_serverInternetAccess = value; }

		private bool m_printNotes = false;
		private bool m_printLocation = false;
		private bool m_showStreetNames = false;
		private bool m_serverInternetAccess = false;
		private String m_filter = String.Empty;
		private List<DeviceStatusFilter> m_statusFilter = new List<DeviceStatusFilter>();


		#region Parameters
		public override short ParamVersion => C_VERSION;

		public override void WriteParams(BinaryWriter writer)
		{
			base.WriteParams(writer);

			writer.Write(m_filter);

			// Status filters are stored as a 16-bit unsigned count followed by each filter's own
			// serialized form. ReadParams rebuilds each one through the DeviceStatusFilter reader
			// constructor.
			writer.Write((ushort)m_statusFilter.Count);
			foreach (DeviceStatusFilter status in m_statusFilter)
				status.Serialize(writer);

			// The flags are written in the order notes, location, internet access, street names.
			// ReadParams reads them in that same order, so neither side can be reordered alone.
			writer.Write(m_printNotes);
			writer.Write(m_printLocation);
			writer.Write(m_serverInternetAccess);
			writer.Write(m_showStreetNames);
		}

		public override void ReadParams(System.IO.BinaryReader reader, short version)
		{
			base.ReadParams(reader, version);

			m_filter = reader.ReadString();

			UInt16 count = reader.ReadUInt16();
			m_statusFilter.Clear();
			for (Int32 i = 0; i < count; i++)
				m_statusFilter.Add(new DeviceStatusFilter(reader));

			m_printNotes = reader.ReadBoolean();
			m_printLocation = reader.ReadBoolean();
			m_serverInternetAccess = reader.ReadBoolean();
			m_showStreetNames = reader.ReadBoolean();
		}

		#endregion
	}
}
