/*
 * Provides the query form and the result page of the messages-for-period report. The result page
 * works only on postbacks. Page_Load reads the filter text and message type from the query string,
 * applyParameters adds the period and time zone and builds a cache key, and ExecuteReport either
 * rebinds cached rows or calls GenerateReport. GenerateReport sends the report to the server and
 * blocks until the matching ReportEnd arrives. It then converts comment XML to text, binds the
 * rows and caches them. Row and cell handlers pick icons, colour severe rows, encode comments and
 * offer audio downloads through the callback.
 */
using System;
using System.Collections;
using System.Threading;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using CylaVan.ClientAPI;
using CylaVan.Objects;
using CylaVan.Objects.Commands.Custom;
using CylaVan.Objects.Event_args;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Reporting;
using CylaVan.WebConsole.Exceptions;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.WebConsole.Reports.NotifyMessages
{
    #region [NotifyMessagesQueries class]

    /// <summary>
    /// Parameter form for the report; it only sets the title of the shared parameter control, whose
    /// script supplies the period and zone.
    /// </summary>
    public class NotifyMessagesQueries : Page
    {
        #region [Controls definition]

        protected HtmlForm form1;
        protected BaseReportParams m_paramsNotifyMessages;
        protected ASPxLabel m_lblFilter;
        protected ASPxLabel m_lblStartDate;
        protected ASPxComboBox m_cbTypes;
        protected ASPxLabel m_lblFind;
        protected ASPxTextBox m_tbFilter;
        protected ASPxButton m_btnReport;

        #endregion

        #region [Event handlers]

        protected void Page_Load(object sender, EventArgs e)
        {
            m_paramsNotifyMessages.ReportTitle = Resources.ReportMessagesForPeriod;
        }
        #endregion
    }

    #endregion

    #region [NotifyMessagesResult class]

    public class NotifyMessagesResult : BasePeriodReportPage
    {
        #region [Private fields]

        /// <summary>
        /// Message class filter parsed from the 'type' query value; an unparsable value becomes 0.
        /// </summary>
        private NotifyClass m_type;
        private string m_text = string.Empty;
        /// <summary>
        /// Signalled by Client_ReportEnd; because it auto-resets, one Set releases exactly one
        /// WaitOne and the event is then unsignalled again.
        /// </summary>
        private readonly AutoResetEvent m_set = new AutoResetEvent(false);
        /// <summary>
        /// The report being awaited; Client_ReportEnd compares its RequestId, so completions of
        /// other reports on the same client are ignored.
        /// </summary>
        private NotifyMessagesByFilterReport m_report = null;
        /// <summary>
        /// Set in Page_Load or GenerateReport; m_grid_HtmlRowPrepared reads it for the audio
        /// permission check, so rows must be bound after one of those assignments.
        /// </summary>
        private IndividualServerManager m_serverManager = null;

        #endregion

        #region [Controls definition]

        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager m_ScriptManager;
        protected ASPxButton m_btnExportPDF;
        protected UpdatePanel m_updatePanel;
        protected ASPxGridViewExporter m_exporter;
        protected ASPxGridView m_grid;
        protected ASPxCallback m_callbackAudio;
        protected UpdateProgress updateProgress;

        #endregion

        #region [Event handlers]

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only postbacks run the report and make the grid and PDF button visible; a first GET
            // does neither.
            if (IsPostBack)
            {
                IndividualServerManager manager;

                if (!Settings.GetServerManager(out manager))
                {
                    throw new ClientNotFoundException();
                }

                m_serverManager = manager;
                m_text = Request.QueryString["text"] ?? "";

                int type;
                string messType = Request.QueryString["type"] ?? "0";
                // If the value does not parse, TryParse leaves type at 0, so 'abc' is queried as
                // NotifyClass 0, while the cache key below still contains the raw string 'abc'.
                int.TryParse(messType, out type);
                m_type = (NotifyClass)type;

                // With text 'alarm' and type '3', the key ends in '|alarm|3', after the client id,
                // report type, name and period ticks; the call also sets m_startDate, m_endDate
                // and TimeZone, which GenerateReport uses.
                string cacheKey = applyParameters(m_text, messType);
                ExecuteReport(cacheKey, m_grid);

                m_grid.Visible = true;
                m_btnExportPDF.Visible = true;
            }
        }

        #endregion

        #region [Override methods]

        protected override BelneLin.Reporting.ReportEnum ReportType => BelneLin.Reporting.ReportEnum.NotifyMessagesByFilterReport;
        protected override string ReportName => Resources.ReportMessagesForPeriod;

        #endregion

        #region [Base methods]

        protected override void GenerateReport(string cacheKey)
        {
            IndividualServerManager manager;

            if (!Settings.GetServerManager(out manager))
            {
                throw new ClientNotFoundException();
            }

            m_serverManager = manager;

            var report = new NotifyMessagesByFilterReport(ReportType, Resources.ReportMessagesForPeriod)
            {
                DateBeg = m_startDate,
                DateEnd = m_endDate,
                TimeZone = TimeZone,
                NotifyClass = m_type,
                Filter = m_text.Trim()
            };

            m_updatePanel.Update();

            // Subscribed before sending so a fast ReportEnd is not missed. The handler matches the
            // report's own RequestId, which ExecuteReport sets before sending, so a ReportEnd that
            // arrives before ExecuteReport returns is matched too.
            m_report = report;
            manager.Client.ReportEnd += Client_ReportEnd;

            manager.Client.ExecuteReport(report);

            // Страховка для случая, если сервер навернется и не пришлет команду окончания выполнения
            // ReSharper disable once AccessToModifiedClosure
            bool success = m_set.WaitOne(TimeSpan.FromMinutes(300)); 

            // Removed before the timeout check, so both outcomes detach this page from the
            // client's event.
            manager.Client.ReportEnd -= Client_ReportEnd;

            if (!success)
            {
                throw new Exceptions.TimeoutException();
            }

            // ReSharper disable once SuspiciousTypeConversion.Global
            var data = report.GetSingleReportRecords();

            // Comments are converted before caching, so rows restored from the cache already hold
            // plain text and are not converted again.
            prepareData(data);

            m_grid.DataSource = data;
            m_grid.DataBind();

            // Keyed by the string from applyParameters; a later postback with the same parameters
            // binds these rows in ExecuteReport without contacting the server.
            StoreReport(cacheKey, data);
        }

        /// <summary>
        /// Rewrites each record's 'comment' value in place from XML to text; null, empty or
        /// whitespace-only comments are left untouched.
        /// </summary>
        private void prepareData(ArrayList data)
        {
            foreach (BelneLin.Reporting.ReportDataRecord record in data)
            {     
                var comment = record["comment"]?.ToString();

                if (!string.IsNullOrWhiteSpace(comment))
                {
                    comment = UserComments.ConvertXmlToText(comment);
                    record["comment"] = comment;
                }
            }
        }

        private void Client_ReportEnd(object sender, ReportEndEventArgs e)
        {
            if (m_report != null && m_report.RequestId == e.RequestID)
            {
                m_set.Set();
            }
        }

        #endregion

        #region [Event handlers]

        protected void m_grid_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
        {
            if (e.DataColumn.FieldName == "comment")
            {
                string comment = Convert.ToString(e.CellValue);

                if (!string.IsNullOrEmpty(comment))
                {
                    // The text is HTML-encoded before line breaks are inserted, so 'a<b' followed
                    // by a newline and 'c' renders as 'a&lt;b<br/>c', and markup inside a comment
                    // shows as text. Only the platform's newline sequence is replaced.
                    e.Cell.Text = System.Web.HttpUtility.HtmlEncode(comment).Replace(Environment.NewLine, "<br/>");
                }
            }
        }

        protected void m_grid_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
        {
            // Looks up the icon in the first column's template by row key; when it is absent, the
            // row is left unchanged, including its audio image.
            var imgNotify = m_grid.FindRowCellTemplateControlByKey(e.KeyValue, m_grid.Columns[0] as GridViewDataColumn, "colImg") as ASPxImage;

            if (imgNotify == null)
                return;

            var protocol = (NotifyClass)Convert.ToInt32(e.GetValue("protocol"));
            var messageType = (NotifyTypes)Convert.ToInt32(e.GetValue("message_type"));
            bool isOut = Convert.ToBoolean(e.GetValue("is_out"));

            string imgUrl = Images.Instanse.GetNotifyImage(protocol, isOut, messageType);

            imgNotify.ImageUrl = imgUrl;

            if (Convert.ToInt32(e.GetValue("severity")) >= 2)
                e.Row.ForeColor = System.Drawing.Color.Red;

            // The audio link sits in the sixth column's template; it is shown only for audio
            // messages, for users with AllowSaveAudio, and when the record id is not blank.
            var imgAudioDwnd = m_grid.FindRowCellTemplateControlByKey(e.KeyValue, m_grid.Columns[5] as GridViewDataColumn, "audioDwld") as ASPxImage;

            if (imgAudioDwnd != null)
            {
                if (protocol == NotifyClass.Audio)
                {
                    if (m_serverManager.Client.User.TestPermission(CylaVan.Objects.Users.Permission.AllowSaveAudio))
                    {
                        // Идентификатор записи будет сохранен в поле "AlternateText" для последующего формирования ссылки
                        imgAudioDwnd.AlternateText = e.GetValue("audio_record_id").ToString();
                        imgAudioDwnd.Visible = !string.IsNullOrWhiteSpace(imgAudioDwnd.AlternateText);
                    }
                    else imgAudioDwnd.Visible = false;
                }
                else imgAudioDwnd.Visible = false;
            }
        }

        protected void m_callbackAudio_Callback(object source, CallbackEventArgs e)
        {
            IndividualServerManager manager;

            if (!Settings.GetServerManager(out manager))
            {
                throw new ClientNotFoundException();
            }

            if (manager.Client.User.TestPermission(CylaVan.Objects.Users.Permission.AllowSaveAudio))
            {
                // Only the file-name part of the parameter builds the local path under ~/Audio,
                // while the full parameter goes to GetFile and to the download URL.
                string vaultName = System.IO.Path.Combine(Server.MapPath("~/Audio"), System.IO.Path.GetFileName(e.Parameter));

                bool isError = false;
                string errMess = string.Empty;

                // если файл в директории не обнаружен, контролируем его загрузку
                if (!System.IO.File.Exists(vaultName))
                {
                    DownloadResult dwRes = manager.GetFile(DownloadFileTypes.AudioRecord, e.Parameter, vaultName);

                    if (!dwRes.Success)
                    {
                        isError = true;
                        errMess = dwRes.Message;
                    }
                }

                // On a failed download, the message goes back to the client as the callback
                // result; otherwise the browser is redirected to the download page, including when
                // the file was already stored.
                if (isError) e.Result = errMess;
                else DevExpress.Web.ASPxWebControl.RedirectOnCallback(string.Format("~/DownloadPage.aspx?type=Audio&filename={0}", e.Parameter));
            }
            else
            {
                throw new Exception("No available rights");
            }
        }

        protected void m_grid_Unload(object sender, EventArgs e)
        {
            // Drops the grid's reference to the row list at unload; the same list stays in the
            // cache under its key.
            m_grid.DataSource = null;
        }

        protected void m_btnExportPDF_Click(object sender, EventArgs e)
        {
            DateTimeEx dtNow = DateTimeEx.Now;

            // Date parts are not zero-padded, so month 3 and minute 5 appear as '3' and '5' in the
            // file name.
            m_exporter.WritePdfToResponse(string.Format("Messages_for_Period({0}_{1}_{2}_{3}_{4})",
                dtNow.LocalDateTime.Year, dtNow.LocalDateTime.Month, dtNow.LocalDateTime.Day,
                dtNow.LocalDateTime.Hour, dtNow.LocalDateTime.Minute));
        }

        #endregion
    }

    #endregion
}
