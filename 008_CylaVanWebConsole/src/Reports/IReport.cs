/*
 * Exposes a named report, its parameter user control and printable XtraReport, plus a method that
 * takes a ReportBase to apply parameters.
 */
using CylaVan.Objects.Reporting;
using System.Web.UI;
using GALVETIX.Time;
using DevExpress.XtraReports.UI;


namespace CylaVan.WebConsole.Reports {
    public interface IReport {
        string Name { get; }
        ReportBase Report { get; }
        UserControl ParamsControl { get; }
        XtraReport ReportPrint { get; }
		void ApplyParams(ReportBase report);
	}
}
