/*
 * Defines a radio locks report that adds no parameters of its own, so its persisted state is
 * whatever the base class writes, tagged with parameter version 1.
 */
using System.IO;
using BelneLin.Reporting;

namespace CylaVan.Objects.Reporting
{
	public class RadioLocksReport : ReportByPeriodAndDevices
	{
		private const short C_VERSION = 1;

		#region constructors

		public RadioLocksReport(ReportEnum reportType, string reportName) : 
			base(reportType, reportName)
		{
		}

		public RadioLocksReport(BinaryReader reader) : 
			base(reader)
		{
		}

		#endregion

		#region overrides of BaseObject

		public override short ParamVersion => 1;

		#endregion
	}
}
