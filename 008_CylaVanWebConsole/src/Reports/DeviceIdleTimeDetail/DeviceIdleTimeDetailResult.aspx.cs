/*
 * Builds and runs the detailed idle-time report on postback. OnLoad reads the device ids and the
 * idle-speed threshold from the query string, turns the raw strings into a cache key with
 * applyParameters and passes it to ExecuteReport. GenerateReport fills a DevicesIdleTimeReport and
 * starts it through the server manager. It then blocks on an AutoResetEvent until the
 * ReportFinished handler sees its request id, and only then renders and stores the print report.
 * DevicesIdleTimeDataRecord wraps one ReportDataRecord, converting and formatting its named fields
 * for printing.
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

namespace CylaVan.WebConsole.Reports.DeviceIdleTimeDetail
{
	public class DeviceIdleTimeDetailResult : BasePeriodReportPage
	{
		/// <summary>
		/// Empty means all devices the manager knows; otherwise holds the ids parsed from the radio
		/// query value.
		/// </summary>
		private List<int> m_deviceIds;
		/// <summary>
		/// Overwritten in OnLoad; int.TryParse writes 0 here when idleSpeed is not a number.
		/// </summary>
		private int m_idleSpeed = 1;
		/// <summary>
		/// Starts unsignalled; Manager_ReportFinished sets it and GenerateReport waits on it.
		/// </summary>
		private AutoResetEvent m_set = new AutoResetEvent(false);
		private int m_requestId;
		private CylaVan.Objects.Reporting.DevicesIdleTimeReport m_report;

		protected HtmlHead Head1;
		protected HtmlForm form1;
		protected ScriptManager m_ScriptManager;
		protected UpdatePanel m_updatePanel;
		protected BaseReportResultControl m_template;
		protected UpdateProgress updateProgress;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The report is built only on postback; the first request just renders the page.
			if (!Page.IsPostBack)
				return;

		    string radio = Request.QueryString["radio"] ?? "0";
			// A missing radio value or "0" selects all devices; "3;7;x" gives ids 3 and 7, and
			// tokens that do not parse are dropped.
			if (radio == "0")
			{
				m_deviceIds = new List<int>();
			}
			else
			{
				var tokens = radio.Split(new[] { ';' });
				m_deviceIds = new List<int>(tokens.Length);
				foreach (var token in tokens)
				{
					int id;
					if (int.TryParse(token, out id))
						m_deviceIds.Add(id);
				}
			}

		    string strIdleSpeed = Request.QueryString["idleSpeed"] ?? "1";
			int.TryParse(strIdleSpeed, out m_idleSpeed);

		    // Only the raw radio and idleSpeed strings go into applyParameters, which returns the
		    // key the result is stored under.
		    string cacheKey = applyParameters(new[] {radio, strIdleSpeed});

			ExecuteReport(cacheKey, m_template.ReportViewer);
			m_template.ReportToolbar.Visible = true;
		}

		protected override ReportEnum ReportType { get { return ReportEnum.IdleTime; } }

		protected override string ReportName { get { return Resources.ReportIdleTime; } }

		protected override void GenerateReport(string cacheKey)
		{
			IndividualServerManager manager;
			if (!Settings.GetServerManager(out manager))
				throw new ClientNotFoundException();

			var report = new CylaVan.Objects.Reporting.DevicesIdleTimeReport(ReportType, Resources.ReportIdleTime);
			report.DateBeg = m_startDate;
			report.DateEnd = m_endDate;
			report.TimeZone = TimeZone;

			report.Devices.Clear(); // we clear devices list to ignore list of devices in profile
			// With no requested ids, every device of the manager is reported.
			if (m_deviceIds.Count == 0)
			{
				foreach (var device in manager.Devices)
				{
					report.Devices.Add(device.ID);
				}
			}
			else
			{
				// Requested ids are kept only if the manager knows them, so a list of only unknown
				// ids yields an empty device list, not all devices.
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

			report.IdleSpeed = m_idleSpeed;

			m_updatePanel.Update();

            var rep = new DevicesIdleTimeDetailPrint { ClientManager = manager };
			m_template.ReportViewer.Report = rep;
			m_report = report;
			// Subscribed before ExecuteReport so an early completion still signals.
			manager.ReportFinished += Manager_ReportFinished;
			bool wait;
			// The finally detaches the handler on success, on timeout and on an exception, so the
			// page does not stay subscribed to the manager.
			try
			{
				manager.ExecuteReport(report, rep);
				m_requestId = report.RequestId;
				// Blocks the request for up to 300 minutes; WaitOne returns false if the signal
				// never comes.
				wait = m_set.WaitOne(TimeSpan.FromMinutes(300));
			}
			finally
			{
				manager.ReportFinished -= Manager_ReportFinished;
			}
			if (!wait)
			{
                throw new Exceptions.TimeoutException();
			}

            // The document is built, bound and cached only after the finish signal.
            rep.CreateDocument();
			m_template.ReportViewer.DataBind();
			StoreReport(cacheKey, m_template.ReportViewer.Report);
		}

		private void Manager_ReportFinished(object sender, ReportStateChangedEventArgs e)
		{
			// Every report finishing on this manager raises the event; only the one with this
			// page's request id releases the wait.
			if (m_report != null && m_report.RequestId == e.Report.RequestId)
			{
				m_set.Set();
			}
		}
	}

	/// <summary>
	/// Wraps one result row; each property reads and converts its field anew on every access, and
	/// nothing is cached.
	/// </summary>
	public class DevicesIdleTimeDataRecord
	{
		public DevicesIdleTimeDataRecord(ReportDataRecord record)
		{
			Record = record;
		}

		public ReportDataRecord Record { get; set; }

		public int device_id { get { return Convert.ToInt32(Record["device_id"]); } }

		public string name { get { return Convert.ToString(Record["name"]); } }

		public GALVETIX.Time.DateTimeEx date { get { return new GALVETIX.Time.DateTimeEx(Record["date"]); } }

		public bool active { get { return Convert.ToBoolean(Record["active"]); } }

		public double longitude { get { return Convert.ToDouble(Record["longitude"]); } }

		public double latitude { get { return Convert.ToDouble(Record["latitude"]); } }

		public double speed { get { return Convert.ToDouble(Record["speed"]); } }

		public string description { get { return Convert.ToString(Record["description"]); } }

		public int action { get { return Convert.ToInt32(Record["action"]); } }

		public long idle_time { get { return Convert.ToInt64(Record["idle_time"]); } }

		public long move_time { get { return Convert.ToInt64(Record["move_time"]); } }


		public string PrintableDate
		{
			get
			{
				// DateTimeEx.MinValue marks a row without a date, printed as an empty cell.
				if (date == GALVETIX.Time.DateTimeEx.MinValue)
					return string.Empty;
				return date.ToString("d");
			}
		}

		public string PrintableTime
		{
			get
			{
				if (date == GALVETIX.Time.DateTimeEx.MinValue)
					return string.Empty;
				return date.ToString("T");
			}
		}

		public string PrintableSpeed
		{
			// Speed is printed only for rows with action 0, converted from metric to the current
			// unit with three decimals.
			get { return action == 0 ? BelneLin.Logic.Utils.UnitConverter.Speed_MetricToCurrent(speed).ToString("N03") : string.Empty; }
		}

		public string PrintableIdleTime
		{
			// idle_time and move_time are ticks; zero or a negative value prints as empty.
			get { return (idle_time > 0 ? formatTimeSpan(new TimeSpan(idle_time)) : string.Empty); }
		}

		public string PrintableMoveTime
		{
			get { return (move_time > 0 ? formatTimeSpan(new TimeSpan(move_time)) : string.Empty); }
		}

		public string PrintableDuration
		{
			// Idle time wins; move time is shown only when idle time is not positive.
			get { return (idle_time > 0 ? formatTimeSpan(new TimeSpan(idle_time)) : (move_time > 0 ? formatTimeSpan(new TimeSpan(move_time)) : string.Empty)); }
		}

		public static string formatTimeSpan(TimeSpan time)
		{
			// Hours come from TotalHours so spans over a day don't wrap: 26.5 hours prints as
			// 26:30:00.
			return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
		}
	}
}
