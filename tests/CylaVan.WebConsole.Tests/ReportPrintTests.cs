using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using BelneLin.Reporting;
using CylaVan.Objects.Reporting;
using CylaVan.UI.Console.Reports.ReportList.GPSRegion;
using CylaVan.WebConsole.Reports.DeviceIdleTimeDetail;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using GALVETIX.Time;
using Xunit;

namespace CylaVan.WebConsole.Tests
{
    /// <summary>
    /// A result page hands the records the server sent to its report print and shows the print in
    /// the report viewer; the viewer's table must hold what the print made of the records.
    /// </summary>
    public class ReportPrintTests
    {
        static ReportRecordsetClient recordset(params (string name, ReportColumnTypes type)[] columns)
        {
            var stream = new MemoryStream();
            new ReportRecordset("DATA", columns.Select(c => new ReportDataColumn(c.name, c.type)).ToArray()).Serialize(new BinaryWriter(stream));
            stream.Position = 0;
            return new ReportRecordsetClient(new BinaryReader(stream));
        }

        static string view(XtraReport report)
        {
            var html = new StringWriter();
            new ReportViewer { Report = report }.RenderControl(new HtmlTextWriter(html));
            return Regex.Replace(html.ToString(), @">\s+<", "><");
        }

        [Fact]
        public void RegionReportShowsTheColumnTitlesAndOneRowPerRecord()
        {
            var report = new GPSRegionReport(ReportEnum.GpsRegions, "Staying in a region");
            var data = recordset(("name", ReportColumnTypes.String), ("region", ReportColumnTypes.String));
            data.Records.Add(new ReportDataRecord(data, "Truck 1", "Depot"));
            data.Records.Add(new ReportDataRecord(data, "Truck 2", "Yard"));
            report.Recordsets.Add(data);
            var print = new GPSRegionPrint();
            print.SetReportDataSource(report);

            var html = view(print);

            Assert.Contains("<tr><td>Staying in a region</td></tr>", html);
            Assert.Contains("<tr><td>name</td><td>region</td></tr><tr><td>Truck 1</td><td>Depot</td></tr><tr><td>Truck 2</td><td>Yard</td></tr>", html);
        }

        [Fact]
        public void IdleTimeReportTotalsEachRadioInItsOwnGroupFooter()
        {
            var report = new DevicesIdleTimeReport(ReportEnum.DeviceIdleTimeDetail, "Idle time");
            var data = recordset(("device_id", ReportColumnTypes.Integer), ("name", ReportColumnTypes.String), ("date", ReportColumnTypes.DateTime),
                ("latitude", ReportColumnTypes.Double), ("longitude", ReportColumnTypes.Double), ("speed", ReportColumnTypes.Double),
                ("description", ReportColumnTypes.String), ("action", ReportColumnTypes.Integer), ("idle_time", ReportColumnTypes.Long), ("move_time", ReportColumnTypes.Long));
            var date = new DateTimeEx(2024, 3, 1, 8, 0, 0);
            // idle and move times are ticks; rows of one radio need not be adjacent.
            data.Records.Add(new ReportDataRecord(data, 1, "Truck A", date, 0.0, 0.0, 0.0, "stop", 1, 600000000L, 0L));
            data.Records.Add(new ReportDataRecord(data, 2, "Truck B", date, 0.0, 0.0, 0.0, "stop", 1, 1200000000L, 0L));
            data.Records.Add(new ReportDataRecord(data, 1, "Truck A", date, 0.0, 0.0, 0.0, "stop", 1, 300000000L, 600000000L));
            report.Recordsets.Add(data);
            var print = new DevicesIdleTimeDetailPrint();
            print.SetReportDataSource(report);
            print.CreateDocument();

            var totals = Regex.Matches(view(print), "<td>Total:</td><td>([^<]*)</td><td>([^<]*)</td>").Cast<Match>()
                .Select(m => m.Groups[1].Value + "/" + m.Groups[2].Value);

            Assert.Equal(new[] { "00:01:30/00:01:00", "00:02:00/00:00:00" }, totals);
        }
    }
}
