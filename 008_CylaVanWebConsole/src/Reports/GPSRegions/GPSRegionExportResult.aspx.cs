using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.UI;
using CylaVan.Objects.Map;
using CylaVan.Objects.Devices;
using CylaVan.UI.Console.Reports.ReportList;
using CylaVan.UI.Console.Reports.ReportList.GPSRegion;
using CylaVan.WebConsole.Exceptions;
using CylaVan.Objects.Reporting;
using CylaVan.Objects.Event_args;
using CylaVan.WebConsole.Properties;
using BelneLin.Reporting;

namespace CylaVan.WebConsole.Reports.GPSRegions
{
    public partial class GPSRegionExportResult : BasePeriodReportPage
    {
        /// <summary>
        /// Parsed from the "radio" query value; an empty list means every device the server manager
        /// holds.
        /// </summary>
        private List<int> m_deviceIds;

        private int m_regionId;

        private int m_minTime;

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load" /> event. Loads the report parameters from the query and generates a report after postback.
        /// </summary>
        /// <param name="sender">The source of the event.</param><param name="e">An <see cref="T:System.EventArgs" /> object that contains the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack)
            {
                string radio = Request.QueryString["radio"] ?? "0";
                if (radio == "0")
                {
                    //all devices
                    m_deviceIds = new List<int>();
                }
                else
                {
                    // Non-numeric entries in the ';'-separated list are skipped silently.
                    string[] devices = radio.Split(';');
                    m_deviceIds = new List<int>(devices.Length);
                    foreach (string d in devices)
                    {
                        int id;
                        if (int.TryParse(d, out id))
                        {
                            m_deviceIds.Add(id);
                        }
                    }
                }

                string region = Request.QueryString["region"] ?? "0";
                // A missing or unparsable value leaves 0, which selects all regions.
                int.TryParse(region, out m_regionId);

                string minTime = Request.QueryString["minTime"] ?? "0";
                // The value is a count of seconds; a missing or unparsable value gives 0, so no
                // minimum is applied.
                int.TryParse(minTime, out m_minTime);
                
                // The raw query strings form the cache key, so every distinct input is cached
                // separately.
                string cacheKey = applyParameters(new string[] { radio, region, minTime });

                ExecuteReport(cacheKey, m_template.ReportViewer);

                m_template.ReportToolbar.Visible = true;
            }
        }

        /// <summary>
        /// Generates a report and stores it in a cache.
        /// </summary>
        /// <param name="cacheKey">The key for caching a report.</param>
        protected override void GenerateReport(string cacheKey)
        {
            IndividualServerManager clientManager;
            if (!Settings.GetServerManager(out clientManager))
            {
                throw new ClientNotFoundException();
            }
            GPSRegionReport report = new GPSRegionReport(ReportType, Resources.ReportGPSRegions) { DateBeg = m_startDate, DateEnd = m_endDate, TimeZone = TimeZone };
            report.MinDuration = TimeSpan.FromSeconds(m_minTime);
            report.Devices.Clear();
            if (m_deviceIds.Count == 0)
            {
                // The device collection is enumerated here without a lock, unlike the trace detail
                // page.
                foreach (Device d in clientManager.Devices)
                {
                    report.Devices.Add(d.ID);
                }
            }
            else
            {
                report.Devices.AddRange(m_deviceIds);
            }
            var regionId = Convert.ToInt32(m_regionId);
            var mapList = clientManager.MapObjects.OfType<RestrictedMapObject>().ToList(); // all regions
            // Region 0 sends every restricted region to the report.
            if (regionId == 0)
            {
                var regList = new List<RestrictedMapObject>(mapList.Count);
                foreach (var item in mapList)
                {
                    regList.Add(item);
                }
                report.Regions = regList;
            }
            else
            {
                var reg = mapList.Find(m => m.ID == regionId);
                // An ID that matches no region leaves report.Regions and RegionName as the report
                // constructor set them.
                if (reg != null)
                {
                    report.RegionName = reg.Name;
                    report.Regions.Clear();
                    report.Regions.Add(reg);
                }
            }

            m_updatePanel.Update();
            GPSRegionExportPrint printer = new GPSRegionExportPrint { ClientManager = clientManager };
            m_template.ReportViewer.Report = printer;

            // The handler is attached before ExecuteReport and matches the report's own request
            // ID, which ExecuteReport sets before sending, so an early finish event still reaches it.
            m_report = report;
            clientManager.ReportFinished += Manager_ReportFinished;

            bool result;
            try
            {
                clientManager.ExecuteReport(report, printer);

                //wait...
                result = m_set.WaitOne(TimeSpan.FromMinutes(300));
            }
            finally
            {
                // Detached before the result is checked so a timed-out or failed request leaves no
                // handler behind.
                clientManager.ReportFinished -= Manager_ReportFinished;
            }
            if (!result)
            {
                // timeout
                throw new Exceptions.TimeoutException();
            }
            // The document is built and bound only after completion so the cached report holds the
            // finished data.
            printer.CreateDocument();
            m_template.ReportViewer.DataBind();
            StoreReport(cacheKey, m_template.ReportViewer.Report);
        }

        /// <summary>
        /// Signalled by Manager_ReportFinished only for the event whose RequestId equals that of
        /// m_report.
        /// </summary>
        private AutoResetEvent m_set = new AutoResetEvent(false);

        private GPSRegionReport m_report;

        private void Manager_ReportFinished(object sender, ReportStateChangedEventArgs e)
        {
            if (m_report != null && m_report.RequestId == e.Report.RequestId)
            {
                m_set.Set();
            }
        }

        /// <summary>
        /// Gets the name of the preview report.
        /// </summary>
        /// <value>The name of the preview report.</value>
        protected override string ReportName
        {
            // "Export" is appended with no separator, so the export preview name differs from
            // GPSRegionResult's.
            get { return Resources.ReportGPSRegions + "Export"; }
        }

        /// <summary>
        /// <see cref="BasePeriodReportPage.ReportType">See the base class</see>.
        /// </summary>
        protected override ReportEnum ReportType
        {
            get { return ReportEnum.GpsRegions; }
        }
    }
}
