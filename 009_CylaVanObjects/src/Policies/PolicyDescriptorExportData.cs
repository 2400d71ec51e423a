/*
 * Holds the settings of a policy that exports data, on top of the shared policy fields, and stores
 * them in a binary stream. The base class writes its own block first, then this class appends a
 * version byte and its own fields, and Deserialize reads them back in the same order.
 * UpdateExportParams ties the export parameter object's class to the chosen export method, and
 * both stream methods call it so that writer and reader agree on that object's layout.
 * AllowUpdate, ExportMode and GetValidDataTypes work out which options the chosen method and data
 * type permit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using CylaVan.Objects.Devices;
using CylaVan.Objects.Policies.ExportData;
using CylaVan.Objects.SheduledTasks;
using GALVETIX.Lock;
using BelneLin.Common;

namespace CylaVan.Objects.Policies
{
	/// <summary>Represents a settings for events replicating policy.</summary>
	public class PolicyDescriptorExportData : PolicyDescriptorBase
	{
		#region Serialization
		/// <summary>Serializable object class version.</summary>
		private const byte C_VERSION = 4;

		/// <summary>
		/// Field initializers run before the base constructor, so these defaults are already in
		/// place when base(reader) calls the Deserialize override, and they survive reading a
		/// stream too old to hold the field.
		/// </summary>
		public UIDeviceState DeviceState { get; set; } = UIDeviceState.OnlineGps | UIDeviceState.OnlineNoGps |
														 UIDeviceState.Offline | UIDeviceState.OnlineBeaconDetected;

		private ExportDataTypes m_dataType = ExportDataTypes.Location;
		private ExportDataMethods m_exportMethod = ExportDataMethods.ExportToDatabase;
		private ExportDataParamsBase m_exportParams = new ExportDataParamsNone();

		/// <summary>
		/// Defaults to three levels and is kept as is when a stream older than version 3 is read.
		/// </summary>
		private List<SeverityLevel> m_severityLevel = new List<SeverityLevel>() { BelneLin.Common.SeverityLevel.Critical, BelneLin.Common.SeverityLevel.Significant, BelneLin.Common.SeverityLevel.Normal  };
		
		private ExportDataModes m_exportMode = ExportDataModes.Default;
		private ScheduleInfo m_scheduler = new ScheduleInfo();

		/// <summary>Constructs PolicyDescriptorExportData instance.</summary>
		public PolicyDescriptorExportData()
		{
			Name = Properties.Resources.PolicyName_ExportData;
		}

		/// <summary>Constructs PolicyDescriptorExportData instance from binary stream.</summary>
		/// <param name="reader">Binary stream.</param>
		public PolicyDescriptorExportData(BinaryReader reader) : base(reader) { }

		/// <summary>Stores an instance into binary stream.</summary>
		/// <param name="writer">Binary stream.</param>
		public override void Serialize(BinaryWriter writer)
		{
			using (LockManager.Lock(this))
			{
				// The base block must come first, because Deserialize reads it with
				// base.Deserialize before this class's own version byte.
				base.Serialize(writer);

				writer.Write(C_VERSION);

				writer.Write((int)m_dataType);
				writer.Write((int)m_exportMethod);
				writer.Write((int)m_exportMode);

				// The parameter object is swapped to match m_exportMethod before writing, so the
				// reader, which calls UpdateExportParams after reading the method, builds the same
				// class before reading its data.
				UpdateExportParams();
				m_exportParams.Serialize(writer);

				m_scheduler.Serialize(writer);

				// The count comes first so the reader knows how many one-byte levels follow; an
				// empty list writes a count of 0 and nothing after it.
				writer.Write(m_severityLevel.Count);

				foreach(SeverityLevel s in m_severityLevel)
				{
					writer.Write((byte)s);
				}

				// One byte, matched by the single ReadByte at version 4 and later.
				writer.Write((byte)DeviceState);
			}
		}

		/// <summary>Restores an instance from binary stream.</summary>
		/// <param name="reader">Binary stream.</param>
		public override void Deserialize(BinaryReader reader)
		{
			using (LockManager.Lock(this))
			{
				base.Deserialize(reader);

				byte ver = reader.ReadByte();

				m_dataType = (ExportDataTypes)reader.ReadInt32();
				m_exportMethod = (ExportDataMethods)reader.ReadInt32();
				m_exportMode = (ExportDataModes)reader.ReadInt32();

				// Must run after m_exportMethod is read and before the parameters are read, since
				// the method decides which parameter class consumes the next bytes.
				UpdateExportParams();
				m_exportParams.Deserialize(reader);

				// Version 1 streams store the schedule without its own version header.
				if (ver == 1)
				{
					m_scheduler.DeserializeNoVersion(reader);
				}
				else
				{
					m_scheduler.Deserialize(reader);
				}

				if (ver > 2)
				{
					// The defaults are cleared so the stored list replaces them instead of being
					// added to them.
					m_severityLevel.Clear();

					int cnt = reader.ReadInt32();

					for(int i = 0; i < cnt; i++)
					{
						m_severityLevel.Add((SeverityLevel)reader.ReadByte());
					}
				}

				if(ver > 3)
				{
					DeviceState = (UIDeviceState)reader.ReadByte();
				}
			}
		}
		#endregion

		#region Public properties
		/// <summary>Creates corresponding policy information object.</summary>
		/// <returns>PolicyInfoBase instance.</returns>
		public override PolicyInfoBase CreatePolicyInfo()
		{
			return new PolicyInfoExportData(ID);
		}

		/// <summary>Gets a policy type.</summary>
		public override PolicyTypes PolicyType
		{
			get { return PolicyTypes.ExportData; }
		}

		/// <summary>Gets whether policy object is dedicated to system.</summary>
		public override bool IsSystem
		{
			get { return true; }
		}

		/// <summary>Gets whether this is static policy.</summary>
		public override bool IsStatic
		{
			get { return false; }
		}

		/// <summary>Gets always started flag.</summary>
		public override bool AlwaysStarted
		{
			get { return false; }
		}

		/// <summary>Gets or sets export data type.</summary>
		public ExportDataTypes DataType
		{
			get { return m_dataType; }
			set { m_dataType = value; }
		}

		/// <summary>Gets or sets export method.</summary>
		public ExportDataMethods ExportMethod
		{
			get { return m_exportMethod; }
			set { m_exportMethod = value; }
		}

		/// <summary>Gets export parameters.</summary>
		[TypeConverter(typeof(ExportDataParamsConverter))]
		public ExportDataParamsBase ExportParams
		{
			get { return m_exportParams; }
		}

		/// <summary>Severity levels.</summary>
		public List<SeverityLevel> SeverityLevel
		{
			get { return m_severityLevel; }
			set { m_severityLevel = value; }
		}

		/// <summary>Get whether allow updating.</summary>
		[Browsable(false)]
		public bool AllowUpdate
		{
			get
			{
				// Only a database export of Location data allows updating; for example
				// ExportToDatabase with DeviceState returns false.
				switch (m_exportMethod)
				{
					case ExportDataMethods.ExportToDatabase:
						return m_dataType == ExportDataTypes.Location ? true : false;
					case ExportDataMethods.ExportToVersaTrans:
					case ExportDataMethods.ExportToGoogle:
					case ExportDataMethods.ExportToNmea:
					case ExportDataMethods.ExportToFile:
					default:
						return false;
				}
			}
		}

		/// <summary>Get whether allow set connection parameters.</summary>
		[Browsable(false)]
		public bool AllowSetConnection
		{
			get
			{
				if(m_exportMethod == ExportDataMethods.ExportToDatabase)
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>Get or sets whether controled update export mode.</summary>
		[ReadOnly(true)]
		[Browsable(false)]
		public ExportDataModes ExportMode
		{
			// Reports Add whenever updating is not allowed, while the setter and Serialize keep
			// the raw stored mode.
			get { return AllowUpdate ? m_exportMode : ExportDataModes.Add; }
			set { m_exportMode = value; }
		}

		/// <summary>Get scheduler info.</summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Browsable(false)]
		public ScheduleInfo Scheduler
		{
			get { return m_scheduler; }
		}
		#endregion

		/// <summary>Updates export parameters.</summary>
		public void UpdateExportParams()
		{
			// An object that already has the right exact class is kept with its settings; any
			// other object, including a subclass, is replaced by a new default one.
			switch (m_exportMethod)
			{
				case ExportDataMethods.ExportToDatabase:
					if (m_exportParams.GetType() != typeof(ExportDataParamsTable))
					{
						m_exportParams = new ExportDataParamsTable();
					}
					break;
				case ExportDataMethods.ExportToVersaTrans:
					if (m_exportParams.GetType() != typeof(ExportDataParamsVersaTrans))
					{
						m_exportParams = new ExportDataParamsVersaTrans();
					}
					break;
				case ExportDataMethods.ExportToGoogle:
					if (m_exportParams.GetType() != typeof(ExportDataParamsGoogle))
					{
						m_exportParams = new ExportDataParamsGoogle();
					}
					break;
				case ExportDataMethods.ExportToNmea:
					if (m_exportParams.GetType() != typeof(ExportDataParamsNmea))
					{
						m_exportParams = new ExportDataParamsNmea();
					}
					break;
				case ExportDataMethods.ExportToFile:
					if (m_exportParams.GetType() != typeof(ExportDataParamsFile))
					{
						m_exportParams = new ExportDataParamsFile();
					}
					break;
				// An unlisted method falls back to the parameterless ExportDataParamsNone.
				default:
					if (m_exportParams.GetType() != typeof(ExportDataParamsNone))
					{
						m_exportParams = new ExportDataParamsNone();
					}
					break;
			}
		}

		/// <summary>Check export mode.</summary>
		public bool CheckExportMode(ExportDataModes mode)
		{
			// Tests that every bit of mode is set in the stored mode, so a mode made of two flags
			// matches only when both are set; it reads the field and so ignores AllowUpdate.
			return (m_exportMode & mode) == mode;
		}

		/// <summary>
		/// Lists the data types each export method supports; the database method offers three, and
		/// any method not listed yields an empty sequence.
		/// </summary>
		public IEnumerable<ExportDataTypes> GetValidDataTypes()
		{
			switch (m_exportMethod)
			{
				case ExportDataMethods.ExportToDatabase:
					yield return ExportDataTypes.Location;
					yield return ExportDataTypes.DeviceState;
					yield return ExportDataTypes.NotifyMessage;
					break;
				case ExportDataMethods.ExportToVersaTrans:
					yield return ExportDataTypes.Location;
					break;
				case ExportDataMethods.ExportToGoogle:
					yield return ExportDataTypes.Location;
					break;
				case ExportDataMethods.ExportToNmea:
					yield return ExportDataTypes.Location;
					break;
				case ExportDataMethods.ExportToFile:
					yield return ExportDataTypes.Telemetry;
					break;
			}
		}
	}
}
