/*
 * Assigns a report's data source and carries a settable server manager.
 */
using CylaVan.Objects.Reporting;


namespace CylaVan.WebConsole.Reports {
	public interface IReportCustomSource {
		void SetReportDataSource(ReportBase report);
        IndividualServerManager ClientManager { get; set; }
	}
}
