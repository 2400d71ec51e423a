/*
 * Supplies the shared plumbing of the report pages: period parsing, cache keys and caching, the
 * parameter and result controls, and the report catalogue page. On the client, the parameter
 * control's getDateParams script produces startDate and endDate as ISO UTC strings plus the
 * browser's IANA zone. On the result page, applyParameters turns these into m_startDate, m_endDate
 * and TimeZone and builds the cache key. ExecuteReport then either restores cached output or calls
 * the page's GenerateReport, which stores its result with StoreReport, as NotifyMessagesResult's
 * does. ReportDescriptor.GetAllReports builds the license- and permission-filtered catalogue that
 * ReportsPage turns into a tree and matching tab pages keyed by each descriptor's Url.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using CylaVan.ClientAPI;
using CylaVan.Objects;
using CylaVan.Objects.Commands.Custom;
using CylaVan.Objects.Event_args;
using CylaVan.Objects.Reporting;
using CylaVan.Objects.Users;
using CylaVan.WebConsole.Helpers;
using GALVETIX.License;
using GALVETIX.Time;

namespace CylaVan.WebConsole.Reports
{
    #region [BasePeriodReportPage class]

    public abstract class BasePeriodReportPage : BaseReportPage
    {
        #region [Private properties]

        /// <summary>
        /// Earliest period start accepted; applyParameters uses it when startDate is absent, and
        /// parseDateTimeEx clamps earlier dates to it.
        /// </summary>
        private static readonly DateTimeEx m_minDate = new DateTimeEx(1900, 1, 1, 0, 0, 0);

        #endregion

        #region [Protected properties]

        /// <summary>
        /// These defaults cover the whole range until applyParameters overwrites both from the
        /// query string.
        /// </summary>
        protected DateTimeEx m_startDate = m_minDate;
        protected DateTimeEx m_endDate = DateTimeEx.MaxValue;
        /// <summary>
        /// The server's local zone, unless applyParameters finds a known IANA id in the 'zone'
        /// query value.
        /// </summary>
        protected TimeZoneInfo TimeZone = TimeZoneInfo.Local;
        protected abstract override BelneLin.Reporting.ReportEnum ReportType { get; }
        protected abstract override string ReportName { get; }

        #endregion

        #region [Override methods]

        /// <summary>
        /// Unauthenticated users are signed out and redirected; RedirectToLoginPage does not end
        /// the request by itself, so the request is ended explicitly after it, before the page's
        /// Load handlers run the report.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Всех не авторизованых пользователей перенаправляем на страницу входа
            if (!Settings.IsUserAuthenticated)
            {
                FormsAuthentication.SignOut();
                FormsAuthentication.RedirectToLoginPage();
                Response.End();
            }

            base.OnLoad(e);
        }

        #endregion

        #region [Base methods]

        /// <summary>
        /// Does nothing; derived pages that use ExecuteReport override it to build, bind and store
        /// the report.
        /// </summary>
        protected override void GenerateReport(string cacheKey) { }

        /// <summary>
        /// Преобразует входные параметры репорта в строку, параллельно устанавливая таймзону и период выполнения.
        /// </summary>
        protected virtual string applyParameters(params string[] values)
        {
            TimeZoneInfo serverTZ;
            // An id such as 'Europe/Berlin', as produced by the parameter control's script; a
            // missing or unknown id falls back to the server's local zone.
            string timeZoneName = Request.QueryString["zone"];

            if (NodaTimeHelper.GetTimeZoneByIanaId(timeZoneName, out serverTZ))
            {
                TimeZone = serverTZ;
            }
            else
            {
                TimeZone = TimeZoneInfo.Local;
            }

            var startDate = Request.QueryString["startDate"];
            m_startDate = parseDateTimeEx(startDate, m_minDate);
            m_startDate.TimeZone = TimeZone;

            var endDate = Request.QueryString["endDate"];
            // A missing endDate defaults to the current time, so the key's end ticks change on
            // every such request and those results are never found in the cache.
            m_endDate = parseDateTimeEx(endDate, DateTimeEx.Now);
            m_endDate.TimeZone = TimeZone;

            // The period ticks come from the parsed and clamped values, so two requests share a
            // key only if both dates and every extra value match.
            return generateCacheKey(m_startDate, m_endDate, values);
        }

        /// <summary>
        /// Returns defaultValue for null, empty or unparsable input, since any exception is
        /// swallowed, and returns the 1900 floor for earlier dates. The floor, not defaultValue, is
        /// used for clamping, so an endDate before 1900 also becomes the floor.
        /// </summary>
        private DateTimeEx parseDateTimeEx(string value, DateTimeEx defaultValue)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                    return defaultValue;

                var parsed = DateTimeEx.Parse(value);

                if (parsed < m_minDate)
                    return m_minDate;

                return parsed;
            }
            catch
            {
                return defaultValue;
            }
        }

        #endregion
    }

    #endregion

    #region [ReportDescriptor class]

    /// <summary>
    /// Catalogue entry: Caption is the displayed text, and Url serves both as the tree node key and
    /// as the tab page name in ReportsPage. SubReports stays null here and is created only by
    /// GroupReportDescriptor.
    /// </summary>
    public class ReportDescriptor
    {
        #region [Public properties]

        public string Caption { get; private set; }
        public string Url { get; private set; }
        public virtual bool HasSubReports => false;
        public List<ReportDescriptor> SubReports { get; protected set; }

        #endregion

        #region [Ctor's]

        public ReportDescriptor(string caption, string url)
        {
            Caption = caption;
            Url = url;
        }

        #endregion

        #region [Public static methods]

        /// <summary>
        /// Returns at most three groups in fixed order: GPS reports, common reports, GPS export.
        /// Both GPS groups require the AllowGPSMonitoring license feature, each entry requires the
        /// user's report permission, and a group with no permitted entry is left out. Without a
        /// server manager, the list is empty. Every top-level item is a group, which ReportsPage
        /// relies on when it enumerates their SubReports.
        /// </summary>
        public static List<ReportDescriptor> GetAllReports()
        {
            var reports = new List<ReportDescriptor>();
            IndividualServerManager manager;

            if (!Settings.GetServerManager(out manager))
            {
                return reports;
            }

            var user = manager.Client.User;

            if (LicenseValidator.TestFeature(LicenseFeatures.AllowGPSMonitoring))
            {
                // Group Urls such as '_GpsReports' only key the tree node and the tab that shows
                // the group's list.
                var gpsReports = new GroupReportDescriptor("GPS Reports", "_GpsReports");
                if (isReportAvailable(user, BelneLin.Reporting.ReportEnum.GPSByFilter))
                    gpsReports.SubReports.Add(new ReportDescriptor("Location for Period", "GPSByFilter/GPSByFilter.aspx"));
                if (isReportAvailable(user, BelneLin.Reporting.ReportEnum.GPSTraceDetail))
                    gpsReports.SubReports.Add(new ReportDescriptor("Drive Activity Detailed", "GPSTraceDetail/GPSTraceDetail.aspx"));
                if (isReportAvailable(user, BelneLin.Reporting.ReportEnum.RegionStayingDetailed))
                    gpsReports.SubReports.Add(new ReportDescriptor("Staying in a region", "GPSRegions/GPSRegions.aspx"));
                if (isReportAvailable(user, BelneLin.Reporting.ReportEnum.DeviceIdleTimeDetail))
                    gpsReports.SubReports.Add(new ReportDescriptor("Idle time detailed", "DeviceIdleTimeDetail/DeviceIdleTimeDetail.aspx"));

                if (gpsReports.SubReports.Any())
                {
                    reports.Add(gpsReports);
                }
            }

            var commonReports = new GroupReportDescriptor("Common Reports", "_CommonReports");

            if (isReportAvailable(user, BelneLin.Reporting.ReportEnum.NotifyMessagesReport))
                commonReports.SubReports.Add(new ReportDescriptor("Messages for period", "NotifyMessages/NotifyMessagesQueries.aspx"));

            if (commonReports.SubReports.Any())
            {
                reports.Add(commonReports);
            }

            if (LicenseValidator.TestFeature(LicenseFeatures.AllowGPSMonitoring))
            {
                var exportReports = new GroupReportDescriptor("GPS Export", "_ExportReports");

                // Uses the same report permissions as the GPS group above, but the entries point
                // to the export pages under GPS-Export.
                if (isReportAvailable(user, BelneLin.Reporting.ReportEnum.GPSByFilter))
                    exportReports.SubReports.Add(new ReportDescriptor("Location for Period", "GPS-Export/GPSByFilter/GPSByFilterExport.aspx"));
                if (isReportAvailable(user, BelneLin.Reporting.ReportEnum.GPSTraceDetail))
                    exportReports.SubReports.Add(new ReportDescriptor("Drive Activity Detailed", "GPS-Export/GPSTraceDetail/GPSTraceDetailExport.aspx"));
                if (isReportAvailable(user, BelneLin.Reporting.ReportEnum.RegionStayingDetailed))
                    exportReports.SubReports.Add(new ReportDescriptor("Staying in a region", "GPS-Export/GPSRegions/GPSRegionsExport.aspx"));

                if (exportReports.SubReports.Any())
                {
                    reports.Add(exportReports);
                }
            }

            return reports;
        }

        #endregion

        #region [Private methods]

        /// <summary>
        /// A null user has no reports; otherwise the enum value is passed to the permission check
        /// as a short.
        /// </summary>
        private static bool isReportAvailable(UserInfo user, BelneLin.Reporting.ReportEnum reportType)
        {
            return (user != null) && user.TestReportAvailable((short)reportType);
        }

        #endregion
    }

    #endregion

    #region [GroupReportDescriptor class]

    public class GroupReportDescriptor : ReportDescriptor
    {
        public override bool HasSubReports => true;

        public GroupReportDescriptor(string caption, string url)
            : base(caption, url)
        {
            SubReports = new List<ReportDescriptor>();
        }
    }

    #endregion

    #region [BaseReportPage class]

    /// <summary>
    /// Base for report pages: derived classes name the report and generate it, while this class
    /// builds cache keys and serves cached results.
    /// </summary>
    public abstract class BaseReportPage : Page
    {
        /// <summary>
        /// Формат: [ClientId]|[ReportType]|[ReportName]|[DateBeg]|[DateEnd][|Another param][|...]
        /// </summary>
        protected string generateCacheKey(DateTimeEx start, DateTimeEx end, params string[] values)
        {
            IndividualServerManager manager;

            if (!Settings.GetServerManager(out manager))
            {
                throw new Exceptions.ClientNotFoundException();
            }

            var sb = new StringBuilder();
            // ReportType is appended by its enum name and the dates by ticks, so the key does not
            // depend on date formatting. For example, client 'c1', period ticks S and E, and
            // values 'x' and '3' give 'c1|NotifyMessagesByFilterReport|<name>|S|E|x|3'.
            sb.Append(manager.Client.ClientId + "|" + ReportType + "|" + ReportName + "|" + start.Ticks + "|" + end.Ticks);

            foreach (var param in values)
                sb.Append("|" + param);

            return sb.ToString();
        }

        protected bool cached(string cacheKey)
        {
            return Page.Cache.Get(cacheKey) != null;
        }

        /// <summary>
        /// Сохраняет готовый отчет в кэше
        /// </summary>
        protected void StoreReport(string cacheKey, XtraReport report)
        {
            // Sliding five-minute expiry: each read resets the timer, so a report read at least
            // every five minutes stays cached, and low priority lets the cache evict it first
            // under memory pressure. Cache.Add leaves an existing entry under the same key
            // unchanged.
            Page.Cache.Add(cacheKey, report, null, Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(5), CacheItemPriority.Low, null);
        }

        /// <summary>
        /// Same policy as the XtraReport overload; used for grid row lists.
        /// </summary>
        protected void StoreReport(string cacheKey, object data)
        {
            Page.Cache.Add(cacheKey, data, null, Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(5), CacheItemPriority.Low, null);
        }

        protected object RestoreReport(string cacheKey)
        {
            return Page.Cache.Get(cacheKey);
        }

        /// <summary>
        /// On a cache hit, the stored XtraReport is shown in the viewer, and an entry of another
        /// type gives null. On a miss, GenerateReport runs and is responsible for displaying and
        /// storing the result.
        /// </summary>
        protected void ExecuteReport(string cacheKey, ReportViewer reportViewer)
        {
            if (cached(cacheKey))
            {
                reportViewer.Report = RestoreReport(cacheKey) as XtraReport;
            }
            else
            {
                GenerateReport(cacheKey);
            }
        }

        /// <summary>
        /// Grid variant: a cached object, such as the ArrayList of records, is bound directly; on a
        /// miss, GenerateReport binds and stores.
        /// </summary>
        protected void ExecuteReport(string cacheKey, ASPxGridView grid)
        {
            if (cached(cacheKey))
            {
                grid.DataSource = RestoreReport(cacheKey);
                grid.DataBind();
            }
            else
            {
                GenerateReport(cacheKey);
            }
        }

        protected abstract BelneLin.Reporting.ReportEnum ReportType { get; }
        protected abstract string ReportName { get; }
        protected abstract void GenerateReport(string cacheKey);
    }

    #endregion

    #region [BaseReportParams class]

    /// <summary>
    /// Period picker shared by the parameter forms; its script turns the two editors into the query
    /// string that BasePeriodReportPage.applyParameters reads.
    /// </summary>
    public class BaseReportParams : UserControl
    {
        #region [Controls definition]

        protected ASPxLabel m_lblTitle;
        protected ASPxLabel m_lblSelectData;
        protected ASPxLabel m_lblStartDate;
        protected ASPxTimeEdit m_teStart;
        protected ASPxLabel m_lblEndDate;
        protected ASPxTimeEdit m_teEnd;

        #endregion

        #region [Public properties]

        /// <summary>
        /// Получает время начала периода отчета.
        /// </summary>
        public DateTimeEx StartReport => (DateTimeEx)m_teStart.DateTime;

        /// <summary>
        /// Получает время окончания периода отчета.
        /// </summary>
        public DateTimeEx EndReport => (DateTimeEx)m_teEnd.DateTime;

        public string ReportTitle
        {
            get { return m_lblTitle.Text; }
            set { m_lblTitle.Text = value; }
        }

        #endregion

        #region [Override methods]

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (Settings.CustomDateTimeFormat != string.Empty)
            {

                m_teStart.EditFormat = m_teEnd.EditFormat = EditFormat.Custom;
                m_teStart.EditFormatString = m_teEnd.EditFormatString = Settings.CustomDateTimeFormat;

            }
            // Unset editors default to the last seven days ending now.
            if (m_teStart.DateTime == DateTimeEx.MinValue)
            {
                m_teStart.DateTime = (DateTime)DateTimeEx.Now.Subtract(TimeSpan.FromDays(7));
            }

            if (m_teEnd.DateTime == DateTimeEx.MinValue)
            {
                m_teEnd.DateTime = (DateTime)DateTimeEx.Now;
            }

            // Registered once per page under the key 'cs', even if several instances of this
            // control are on the page.
            if (!Page.ClientScript.IsStartupScriptRegistered(GetType(), "cs"))
            {
                // getDateParams reads the client editors boxStart and boxEnd and uses now for an
                // empty end. It rejects future dates and an end before the start by alerting and
                // throwing. It returns 'startDate=…&endDate=…&zone=…' with UTC ISO strings and the
                // browser's IANA zone id.
                var clientScript = "function getDateParams(){" +
                                   "var now=new Date();" +
                                   "var startLocal=boxStart.GetDate();" +
                                   "var endLocal=boxEnd.GetDate();" +
                                   "if(endLocal==null)endLocal=now;" +
                                   "if(startLocal>now || endLocal>now){alert('The date cannot be greater than the current time'); throw new Error('The date cannot be greater than the current time');}" +
                                   "if(startLocal>endLocal){alert('End date cannot be less than start date'); throw new Error('End date cannot be less than start date');}" +
                                   "var start=startLocal.toISOString();" +
                                   "var end=endLocal.toISOString();" +
                                   "var tz = Intl.DateTimeFormat().resolvedOptions().timeZone;" +
                                   "return 'startDate='+start+'&endDate='+end+'&zone='+tz}";

                Page.ClientScript.RegisterStartupScript(GetType(), "cs", clientScript, true);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion

        #region [Base methods]

        /// <summary>
        /// Описывает как параметры запроса будут перенесены в формат используемый классом репорта
        /// </summary>
        public void ApplyParams(CylaVan.Objects.Reporting.ReportBase report)
        {
            // Only period reports receive the editors' dates; any other ReportBase is left
            // unchanged.
            if (report is ReportByPeriodBase)
            {
                (report as ReportByPeriodBase).DateBeg = StartReport;
                (report as ReportByPeriodBase).DateEnd = EndReport;
            }
        }

        #endregion
    }

    #endregion

    #region [BaseReportResultControl class]

    public class BaseReportResultControl : UserControl
    {
        #region [Controls definition]

        protected ReportToolbar m_reportToolbar;
        protected ReportViewer m_reportViewer;

        #endregion

        #region [Public properties]

        public ReportViewer ReportViewer => m_reportViewer;
        public ReportToolbar ReportToolbar => m_reportToolbar;

        #endregion

        #region [Event handlers]

        /// <summary>
        /// Registers javascript method - onload
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // On the first, non-postback load, the script triggers an asynchronous postback of
            // 'm_updatePanel' once the window has loaded, so the report is produced in that second
            // request while the page shell appears at once.
            if (!IsPostBack && !Page.ClientScript.IsStartupScriptRegistered("updatePnl"))
            {
                Page.ClientScript.RegisterStartupScript(Page.GetType(), "updatePnl", @"window.onload = loadReport;
                    function loadReport() {
                    var prm = Sys.WebForms.PageRequestManager.getInstance();
                    prm._doPostBack('m_updatePanel', '');}", true);
            }
        }

        protected void m_reportViewer_Unload(object sender, EventArgs e)
        {
            // Clears the viewer's report reference at unload; a cached report stays in the cache.
            m_reportViewer.Report = null;
        }

        #endregion
    }

    #endregion

    #region [ReportListControl class]

    public class ReportListControl : UserControl
    {
        #region [Controls definition]

        protected ASPxLabel m_lblTitle;
        protected HtmlTable mainTable;

        #endregion

        #region [Public properties]

        public string Caption
        {
            get { return m_lblTitle.Text; }
            set { m_lblTitle.Text = value; }
        }

        #endregion

        #region [Base methods]

        /// <summary>
        /// Adds one row per descriptor with an icon and a link. The link does not navigate; its
        /// onclick focuses the tree node whose key equals the descriptor's Url and raises the focus
        /// change, which works because ReportsPage keys its tree nodes by the same Url.
        /// </summary>
        public void AddReports(IEnumerable<ReportDescriptor> reports)
        {
            foreach (var report in reports)
            {
                var row = new HtmlTableRow();

                var imgCell = new HtmlTableCell();
                imgCell.Style.Add("width", "16px");

                var img = new HtmlImage { Src = "../Images/report.bmp", Alt = string.Empty };
                imgCell.Controls.Add(img);

                var linkCell = new HtmlTableCell();
                linkCell.Align = "left";

                var a = new HtmlAnchor();
                a.HRef = "#";
                a.Style.Add("color", "blue");
                a.InnerText = report.Caption;
                a.Attributes.Add("onclick", "treeReports.SetFocusedNodeKey('" + report.Url + "');treeReports.RaiseFocusedNodeChanged();");

                linkCell.Controls.Add(a);

                row.Cells.Add(imgCell);
                row.Cells.Add(linkCell);

                mainTable.Rows.Add(row);
            }
        }
        #endregion

        #region [Event handlers]

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion
    }

    #endregion

    #region [ReportsPage class]

    public class ReportsPage : Page
    {
        #region [Controls definition]

        protected HtmlForm form1;
        protected ASPxTreeList m_treeReports;
        protected ASPxPageControl ASPxPageControl1;

        #endregion

        #region [Event handlers]

        /// <summary>
        /// Builds a tree node and a tab page for each top-level group, then a child node and a tab
        /// page for each sub-report. Tree keys and tab names are both the Url, so every tree key
        /// has a tab page of the same name.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            foreach (var reportDescriptor in ReportDescriptor.GetAllReports())
            {
                var parent = addTreeListNode(reportDescriptor.Url, reportDescriptor.Caption);
                addTabPage(reportDescriptor);

                foreach (var report in reportDescriptor.SubReports)
                {
                    addTreeListNode(report.Url, report.Caption, parent);
                    addTabPage(report);
                }
            }

            m_treeReports.ExpandAll();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion

        #region [Private methods]

        private TreeListNode addTreeListNode(string id, string name, TreeListNode parent = null)
        {
            var node = m_treeReports.AppendNode(id, parent);
            // 'Reports' is the tree column field that displays the caption.
            node["Reports"] = name;

            return node;
        }

        private void addTabPage(ReportDescriptor reportDescriptor)
        {
            // Tab text is empty and its name is the Url; only group tabs get content here, the
            // list control, while leaf tabs are added empty.
            var tabPage = new TabPage(string.Empty, reportDescriptor.Url);

            if (reportDescriptor.HasSubReports)
            {
                var control = LoadControl("~/Reports/ReportListControl.ascx") as ReportListControl;

                // If the control does not load as a ReportListControl, the tab is still added,
                // without content.
                if (control != null)
                {
                    control.Caption = reportDescriptor.Caption;
                    control.AddReports(reportDescriptor.SubReports);

                    tabPage.Controls.Add(control);
                }
            }

            ASPxPageControl1.TabPages.Add(tabPage);
        }

        #endregion
    }

    #endregion
}
