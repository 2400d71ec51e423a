/*
 * Builds and runs the GPS-by-filter report on postback. OnLoad reads device ids, a minimum
 * interval with its unit multiplier and a street-name flag from the query string. It builds a
 * cache key from the raw strings with applyParameters and passes it to ExecuteReport.
 * GenerateReport fills a GPSByFilterReport and starts it through the server manager. It then waits
 * on an AutoResetEvent, which the ReportFinished handler sets for the matching request id, and
 * finally creates the print document, binds the viewer and stores it under the key.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using CylaVan.Objects;
using CylaVan.Objects.Event_args;
using CylaVan.WebConsole.Exceptions;
using BelneLin.Reporting;

namespace CylaVan.WebConsole.Reports.GPSByFilter
{
	public class GPSByFilterResult : BasePeriodReportPage
	{
        private List<int> m_deviceIds;
		private int m_minInterval;
		/// <summary>
		/// Multiplier turning m_minInterval into seconds; defaults to 1.
		/// </summary>
		private int m_unit = 1;
        private bool m_showStreetNames;
	    private AutoResetEvent m_set = new AutoResetEvent(false);
		private CylaVan.Objects.Reporting.GPSByFilterReport m_report;

		protected HtmlHead Head1;
		protected HtmlForm form1;
		protected ScriptManager m_ScriptManager;
		protected UpdatePanel m_updatePanel;
		protected BaseReportResultControl m_template;
		protected UpdateProgress updateProgress;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!Page.IsPostBack)
				return;

			var radio = Request.QueryString["radio"] ?? "0";
			if (radio == "0")
			{
				m_deviceIds = new List<int>();
			}
			else
			{
				// Same rule as the idle-time page: "0" or no value means all devices, and tokens
				// that are not integers are dropped.
				var tokens = radio.Split(new[] {';'});
				m_deviceIds = new List<int>(tokens.Length);
				foreach (string token in tokens)
					if (int.TryParse(token, out var id))
						m_deviceIds.Add(id);
			}
            var strMinInterval = Request.QueryString["minInterval"] ?? "0";
			// A missing minInterval gives 0, and so does a non-numeric one, since TryParse zeroes
			// the field on failure.
			int.TryParse(strMinInterval, out m_minInterval);
			var strUnit = Request.QueryString["unit"] ?? "1";
			int.TryParse(strUnit, out m_unit);
            var strShowStreetNames = Request.QueryString["showStreetNames"] ?? "false";
            // bool.TryParse accepts "true" or "false" in any letter case; anything else leaves the
            // flag false.
            bool.TryParse(strShowStreetNames, out m_showStreetNames);
            var cacheKey = applyParameters(new[] {radio, strMinInterval, strUnit, strShowStreetNames});
			ExecuteReport(cacheKey, m_template.ReportViewer);
			m_template.ReportToolbar.Visible = true;
		}

		protected override ReportEnum ReportType => ReportEnum.GpsLogs;

		protected override string ReportName => Resources.ReportGPSByFilter;

		protected override void GenerateReport(string cacheKey)
		{
		    if (!Settings.GetServerManager(out var manager))
            {
				throw new ClientNotFoundException();
			}

            var report = new CylaVan.Objects.Reporting.GPSByFilterReport(ReportType, Resources.ReportGPSByFilter);
			report.DateBeg = m_startDate;
			report.DateEnd = m_endDate;
			report.TimeZone = TimeZone;

			report.Devices.Clear(); // we clear devices list to ignore list of devices in profile
		    GPSByFilterPrint rep;
            if (m_deviceIds.Count == 0)
            {
				foreach (var device in manager.Devices)
				{
					report.Devices.Add(device.ID);
				}
			}
			else
			{
				// Requested ids unknown to the manager are dropped; if none survive, the report
				// gets no devices rather than all of them.
				var knownIds = new HashSet<int>();
				foreach (var device in manager.Devices)
				{
					knownIds.Add(device.ID);
				}
				foreach (var id in m_deviceIds)
				{
					if (knownIds.Contains(id))
						report.Devices.Add(id);
				}
			}

			// The interval in seconds is minInterval times unit: minInterval 5 with unit 60 gives
			// 300 seconds.
			report.MinInterval = new TimeSpan(0, 0, m_minInterval * m_unit);
			report.Culture = string.Empty;
		    report.ShowStreetNames = m_showStreetNames;
            report.ServerInternetAccess = true;

            m_updatePanel.Update();

            rep = new GPSByFilterPrint {ClientManager = manager};
		    m_template.ReportViewer.Report = rep;

            // The handler is attached before ExecuteReport and matches the report's own request id,
            // which ExecuteReport sets before sending, so a finish raised at once is still seen.
            m_report = report;
            manager.ReportFinished += Manager_ReportFinished;
            // If ExecuteReport throws, the handler is detached before rethrowing; otherwise it is
            // detached after the wait, whether the wait timed out or not.
            try
            {
                manager.ExecuteReport(report, rep);
            }
            catch
            {
                manager.ReportFinished -= Manager_ReportFinished;
                throw;
            }
            // Blocks for up to 300 minutes; false means no matching finish arrived in time.
            bool wait = m_set.WaitOne(TimeSpan.FromMinutes(300));
            manager.ReportFinished -= Manager_ReportFinished;
            if (!wait)
            {
                throw new Exceptions.TimeoutException();
            }

            rep.CreateDocument();
            m_template.ReportViewer.DataBind();

            StoreReport(cacheKey, m_template.ReportViewer.Report);
		}

		private void Manager_ReportFinished(object sender, ReportStateChangedEventArgs e)
		{
			// Finishes of other reports on the same manager are ignored by comparing request ids.
			if (m_report != null && m_report.RequestId == e.Report.RequestId)
			{
				m_set.Set();
			}
		}
	}
}
