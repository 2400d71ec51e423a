/*
 * Holds the device group ids and visible columns of a registered devices report, and persists them
 * after the base parameters. Version 0 streams stored a single group id, version 1 a list, and
 * version 2 adds the column list.
 */
using System.Collections.Generic;
using System.IO;
using BelneLin.Helpers;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
	public class RegisteredDevicesReport : ReportBase, ICustomColumnsReport
	{
		#region Constructors

		public RegisteredDevicesReport(ReportEnum reportType, string reportName)
			: base(reportType, reportName)
		{
		}

		public RegisteredDevicesReport(BinaryReader reader)
			: base(reader)
		{
		}

		#endregion

		#region Public properties

		public List<VisibleColumn> Columns { get; } = new List<VisibleColumn>();

		private List<int> m_groupIDs = new List<int>();

		public List<int> GroupIDs
		{
			get => m_groupIDs;
			set => m_groupIDs = value;
		}

		#endregion

		#region Overrides of BaseObject

		public override short ParamVersion => C_VERSION;
        
		public override void WriteParams(BinaryWriter writer)
		{
			base.WriteParams(writer);
			IOExtensions.Write(writer, m_groupIDs);
			// A constant false fills this slot, and ReadParams reads and discards it, so the two
			// methods keep the same layout.
			writer.Write(false);
            Columns.Serialize(writer);
        }

        private const short C_VERSION = 2;

        public override void ReadParams(BinaryReader reader, short version)
		{
			base.ReadParams(reader, version);
			// A version 0 id is appended to the existing list, while later versions replace the
			// list object entirely.
			if(version < 1)
			{
				var groupId = reader.ReadInt32();
				m_groupIDs.Add(groupId);
			}
			else
			{
				m_groupIDs = IOExtensions.ReadListOfInt32(reader);
			}

			reader.ReadBoolean();

            if (version > 1)
            {
                Columns.Deserialize(reader);
            }
        }

        #endregion
    }
}
