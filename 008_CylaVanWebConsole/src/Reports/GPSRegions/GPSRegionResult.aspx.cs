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
    public partial class GPSRegionResult : BasePeriodReportPage
    {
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
                // Parsed from the "radio" query value; an empty list means all devices known at
                // generation time.
                string radio = Request.QueryString["radio"] ?? "0";
                if (radio == "0")
                {
                    //all devices
                    m_deviceIds = new List<int>();
                }
                else
                {
                    // Non-numeric entries in the ';'-separated list are dropped silently.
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
                // The value is in seconds; a missing or unparsable value gives 0, so no minimum is
                // applied.
                int.TryParse(minTime, out m_minTime);
                
                // The raw query strings form the cache key, so distinct input texts are cached
                // apart.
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
            // Region 0 includes every restricted region in the report.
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
                // An unknown region ID leaves the report's Regions and RegionName unchanged from
                // construction.
                if (reg != null)
                {
                    report.RegionName = reg.Name;
                    report.Regions.Clear();
                    report.Regions.Add(reg);
                }
            }

            m_updatePanel.Update();
            GPSRegionPrint printer = new GPSRegionPrint { ClientManager = clientManager };
            m_template.ReportViewer.Report = printer;

            // Attached before ExecuteReport and matched on the report's own request ID, which
            // ExecuteReport sets before sending, so an early finish event still reaches the handler.
            m_report = report;
            clientManager.ReportFinished += Manager_ReportFinished;

            clientManager.ExecuteReport(report, printer);

            //wait...
            bool result = m_set.WaitOne(TimeSpan.FromMinutes(300));

            // Detached before the result is checked so the timeout path also removes the handler.
            clientManager.ReportFinished -= Manager_ReportFinished;
            if (!result)
            {
                // timeout
                throw new Exceptions.TimeoutException();
            }
            // The document is built after completion so the cached copy contains the finished
            // report.
            printer.CreateDocument();
            m_template.ReportViewer.DataBind();
            StoreReport(cacheKey, m_template.ReportViewer.Report);
        }

        /// <summary>
        /// Released only by a ReportFinished event whose RequestId equals that of m_report.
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
            get { return Resources.ReportGPSRegions; }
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
