using System;
using System.Collections;
using BelneLin.Reporting;
using CylaVan.Objects.Reporting;
using DevExpress.XtraReports.UI;
using GALVETIX.Time;

namespace CylaVan.WebConsole.Reports
{
    /// <summary>
    /// Prints a report's records as one table: the report name and period over a header row of
    /// the column names of its first recordset and one row per record.
    /// </summary>
    public class RecordsetPrint : XtraReport, IReportCustomSource
    {
        public IndividualServerManager ClientManager { get; set; }

        public void SetReportDataSource(CylaVan.Objects.Reporting.ReportBase report)
        {
            var header = new PageHeaderBand();
            header.Controls.Add(new XRLabel { Text = report.Name });
            if (report is ReportByPeriodBase period)
                header.Controls.Add(new XRLabel
                {
                    LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F),
                    Text = string.Format("from {0:g} to {1:g}", period.DateBeg, period.DateEnd == DateTimeEx.MinValue ? DateTimeEx.Now : period.DateEnd)
                });

            var titles = new XRTableRow();
            var cells = new XRTableRow();
            if (report.Recordsets.Count > 0)
                foreach (ReportDataColumn column in report.Recordsets[0].Columns)
                {
                    titles.Cells.Add(new XRTableCell { Text = column.Name });
                    var cell = new XRTableCell();
                    cell.DataBindings.Add("Text", null, column.Name);
                    cells.Cells.Add(cell);
                }
            var titleTable = new XRTable { LocationFloat = new DevExpress.Utils.PointFloat(0F, 50F) };
            titleTable.Rows.Add(titles);
            header.Controls.Add(titleTable);
            var detail = new DetailBand();
            var table = new XRTable();
            table.Rows.Add(cells);
            detail.Controls.Add(table);

            Bands.AddRange(new Band[] { header, detail });
            ReportPrintOptions.DetailCountOnEmptyDataSource = 0;
            var records = new ArrayList();
            foreach (var recordset in report.Recordsets) records.AddRange(recordset.Records);
            DataSource = records;
        }
    }
}
