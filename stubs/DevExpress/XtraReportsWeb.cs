// Stands in for DevExpress.XtraReports.Web (DevExpress ASP.NET report viewer, v19.2): the
// ReportViewer renders its report's printed rows as an HTML table (the report is created first
// if it was not); the ReportToolbar posts back an export request (PDF, CSV or text) and writes
// the report of the viewer named by ReportViewerID to the response as a download.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Web
{
    public class ReportViewer : WebControl
    {
        public ReportViewer() : base(HtmlTextWriterTag.Table) { }

        public XtraReport Report { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (Report == null) return;
            foreach (var row in Report.Document)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                for (int i = 0; i < row.Texts.Length; i++)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (row.Urls[i] != null)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Href, row.Urls[i]);
                        if (!string.IsNullOrEmpty(row.Targets[i])) writer.AddAttribute(HtmlTextWriterAttribute.Target, row.Targets[i]);
                        writer.RenderBeginTag(HtmlTextWriterTag.A);
                    }
                    writer.Write(HttpUtility.HtmlEncode(row.Texts[i]).Replace("\r\n", "<br/>").Replace("\n", "<br/>"));
                    if (row.Urls[i] != null) writer.RenderEndTag();
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }
    }

    public class ReportToolbar : WebControl, IPostBackEventHandler
    {
        public ReportToolbar() : base(HtmlTextWriterTag.Div) { }

        public string ReportViewerID { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (var format in new[] { "PDF", "CSV", "TXT" })
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "submit");
                writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
                writer.AddAttribute(HtmlTextWriterAttribute.Value, format);
                writer.RenderBeginTag(HtmlTextWriterTag.Button);
                writer.Write(format);
                writer.RenderEndTag();
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            var report = (NamingContainer.FindControl(ReportViewerID) as ReportViewer)?.Report;
            if (report == null) return;
            var format = (Page.Request.Form[UniqueID] ?? "PDF").ToUpperInvariant();
            var response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = format == "PDF" ? "application/pdf" : format == "CSV" ? "text/csv" : "text/plain";
            response.AddHeader("Content-Disposition", "attachment; filename=\"report." + format.ToLowerInvariant() + "\"");
            if (format == "PDF") report.ExportToPdf(response.OutputStream);
            else if (format == "CSV") report.ExportToCsv(response.OutputStream);
            else report.ExportToText(response.OutputStream);
            response.End();
        }
    }
}
