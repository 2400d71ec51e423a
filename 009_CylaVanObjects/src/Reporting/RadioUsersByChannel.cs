/*
 * Declares a radio users by channel report built on ReportBase; it adds no parameters to those of
 * its base and only reports parameter version 1.
 */
using CylaVan.Objects.Policies;
using BelneLin.Reporting;
using GALVETIX.Time;
using System.IO;

namespace CylaVan.Objects.Reporting
{
    public class RadioUsersByChannel : ReportBase
    {
        private const short C_VERSION = 1;

        public RadioUsersByChannel(ReportEnum reportType, string reportName)
            : base(reportType, reportName)
        {
        }

        public RadioUsersByChannel(BinaryReader reader)
            : base(reader)
        {
        }

        public override short ParamVersion
        {
            get
            {
                return C_VERSION;
            }
        }
    }
}
