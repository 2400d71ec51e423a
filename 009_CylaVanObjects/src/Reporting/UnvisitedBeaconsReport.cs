/*
 * Holds the parameters of an unvisited-beacons report on top of the period and device selection:
 * the chosen beacon IDs and the visible columns. The version is fixed at 1 and is not checked, so
 * the beacons and then the columns are always read in that order.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Policies.SchedulerReport;
using CylaVan.Objects.Users;
using BelneLin.Helpers;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
    public class UnvisitedBeaconsReport : ReportByPeriodAndDevices, ICustomColumnsReport
    {
        public override short ParamVersion => 1;

        /// <summary>
        /// Read-only list exposed as Columns. It is filled in place, both by callers and by
        /// ReadParams.
        /// </summary>
        private readonly List<VisibleColumn> _columns = new List<VisibleColumn>();

        public List<VisibleColumn> Columns => _columns;


        public List<int> Beacons { get; set; } = new List<int>();

        public UnvisitedBeaconsReport(string reportName) : base(ReportEnum.UnvisitedBeacons, reportName)
        {
        }

        public UnvisitedBeaconsReport(BinaryReader reader) : base(reader)
        {

        }

        public override void WriteParams(BinaryWriter writer)
        {
            base.WriteParams(writer);
            // The beacons are written before the columns. ReadParams has to read them in the same
            // order to stay aligned.
            Beacons.Serialize(writer);
            _columns.Serialize(writer);
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);
            Beacons.Deserialize(reader);
            _columns.Deserialize(reader);
        }
    }
}
