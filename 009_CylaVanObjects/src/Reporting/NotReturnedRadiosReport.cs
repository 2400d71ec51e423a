/*
 * Holds the parameters of a report on radios that were not returned. On top of the period and
 * device selection it stores the chosen radio users, a grouping custom-field ID, a total-info flag
 * and a list of visible columns. Version 2 added the last three fields. When reading version 1
 * data only the user list is read, and the newer fields keep their defaults.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies.SchedulerReport;
using CylaVan.Objects.Users;
using BelneLin.Helpers;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class NotReturnedRadiosReport : ReportByPeriodAndDevices, ICustomColumnsReport
    {
        /// <summary>
        /// Version 2 layout: the user list, then the grouping field ID, the ShowTotalInfo flag and
        /// the columns. Version 1 held only the user list.
        /// </summary>
        private const short C_VERSION = 2;

        public List<int> RadioUsers { get; set; } = new List<int>();

        public override short ParamVersion => C_VERSION;

        public bool ShowTotalInfo { get; set; }
        public int GroupingCustomFieldId { get; set; }

        public List<VisibleColumn> Columns => m_columns;
        /// <summary>
        /// This list is read-only and is filled in place, so the Columns property always returns
        /// this same instance.
        /// </summary>
        private readonly List<VisibleColumn> m_columns = new List<VisibleColumn>();


        public NotReturnedRadiosReport(string reportName) : base(ReportEnum.NotReturnedRadiosReport, reportName)
        {
        }

        public NotReturnedRadiosReport(BinaryReader reader) : base(reader)
        {
        }

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            RadioUsers.Serialize(writer);
            writer.Write(GroupingCustomFieldId);
            writer.Write(ShowTotalInfo);
            m_columns.Serialize(writer);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            RadioUsers.Deserialize(reader);
            // Version 1 data stops after the user list. The grouping ID stays 0, ShowTotalInfo
            // stays false and the column list is not read.
            if (version > 1)
            {
                GroupingCustomFieldId = reader.ReadInt32();
                ShowTotalInfo = reader.ReadBoolean();
                m_columns.Deserialize(reader);
            }
        }
    }
}
