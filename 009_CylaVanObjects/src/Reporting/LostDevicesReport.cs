/*
 * Describes a lost devices report that looks back over a number of days. Days is another name for
 * the base PeriodValue, and the period type is fixed to days. The report writes only the base
 * parameters, and ReadParams reads one extra int only from version 1 data.
 */
using System.IO;
using CylaVan.Objects.Policies;
using BelneLin.Reporting;
using GALVETIX.Time;
using SchedulerReport = CylaVan.Objects.Policies.SchedulerReport;

namespace CylaVan.Objects.Reporting
{
    public class LostDevicesReport : ReportForLastPeriod
    {
        private const byte C_VERSION = 2;

        public override short ParamVersion
        {
            get
            {
                return C_VERSION;
            }
        }

        public int Days
        {
            get
            {
                return this.PeriodValue;
            }

            set
            {
                this.PeriodValue = value;
            }
        }

        public override SchedulerReport.TypeTimeInterval PeriodType
        {
            get
            {
                // The period type is always days, and the setter ignores any value, so assigning
                // another interval type has no effect.
                return SchedulerReport.TypeTimeInterval.Days;
            }

            set
            {
            }
        }

        public LostDevicesReport(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        public LostDevicesReport(BinaryReader reader)
            : base(reader)
        {
        }

        public override void ReadParams(BinaryReader reader, short version)
        {
            base.ReadParams(reader, version);

            // Version 1 data stores the day count as an extra int after the base parameters, and
            // from version 2 no extra field is read here. The PeriodType assignment does nothing
            // because its setter is empty.
            if (version == 1)
            {
                this.PeriodValue = reader.ReadInt32();
                PeriodType = SchedulerReport.TypeTimeInterval.Days;
            }
        }
    }
}
