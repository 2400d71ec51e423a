// The region-stay reports of the desktop console's report list, which the web console's region
// result pages print (GPSRegionResult, GPSRegionExportResult).
namespace CylaVan.UI.Console.Reports.ReportList.GPSRegion
{
    public class GPSRegionPrint : CylaVan.WebConsole.Reports.RecordsetPrint { }

    public class GPSRegionExportPrint : CylaVan.WebConsole.Reports.RecordsetPrint { }
}
