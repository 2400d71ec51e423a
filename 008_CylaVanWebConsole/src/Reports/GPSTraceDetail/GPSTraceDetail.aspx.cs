/*
 * Fills the device and workflow-status pickers when the page initialises, then sets the report
 * title on each load. Devices come from the server manager sorted by name, and each status adds
 * one or two entries depending on whether it can be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using CylaVan.DeviceWorkflow;
using CylaVan.Objects.Devices;
using CylaVan.WebConsole.Controls;
using GALVETIX.Time;

namespace CylaVan.WebConsole.Reports.GPSTraceDetail
{
    /// <summary>
    /// Класс понеджерджа формирования и отображения отчета 
    /// "Подробный отчет о пути"
    /// </summary>
    public class GPSTraceDetail : System.Web.UI.Page
    {
        #region Protected Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every load, postbacks included, so the title comes from resources each time.
            m_paramsGPSTrace.ReportTitle = Resources.ReportGPSTraceDetail;
        }

        protected override void OnInit(EventArgs e)
        {
            IndividualServerManager serverManager;
            // When no server manager is returned, both lists keep whatever they held and only the
            // base initialisation runs.
            if (Settings.GetServerManager(out serverManager))
            {
                // Clearing first keeps repeated initialisation from adding duplicate entries.
                m_radioListBox.Clear();

                List<Device> devs = serverManager.Devices.ToList();
                // Ordinal comparison is case-sensitive by character code, so "Truck" sorts before
                // "bus".
                devs.Sort((d1, d2) => string.Compare(d1.Name, d2.Name, StringComparison.Ordinal));

                foreach (Device device in devs)
                {
                    // The name is the shown text and the device ID is the value kept for the
                    // selection.
                    m_radioListBox.Add(device.Name, device.ID);
                }

                m_statusesListBox.Clear();
                foreach (var status in serverManager.WorkflowStatuses)
                {
                    // A settable status can add two entries: for a status named Busy, the values
                    // "Busy" and "Busy_in", each only if its caption is non-empty.
                    if (status.AllowSet)
                    {
                        if (!string.IsNullOrEmpty(status.CaptionActive))
                        {
                            m_statusesListBox.Add(status.CaptionActive, status.Name);
                        }

                        if (!string.IsNullOrEmpty(status.CaptionInactive))
                        {
                            m_statusesListBox.Add(status.CaptionInactive, status.Name + "_in");
                        }
                    }
                    else
                    {
                        // A status that cannot be set adds at most its active caption.
                        if (!string.IsNullOrEmpty(status.CaptionActive))
                        {
                            m_statusesListBox.Add(status.CaptionActive, status.Name);
                        }
                    }
                }
            }

            base.OnInit(e);
        }
        #endregion

        #region Protected Members

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected BaseReportParams m_paramsGPSTrace;
        protected DevExpress.Web.ASPxLabel m_lblFilter;
        protected DevExpress.Web.ASPxLabel m_lblStartDate;
        protected CheckComboBox m_radioListBox;
        protected DevExpress.Web.ASPxLabel m_lblStates;
        protected CheckComboBox m_statusesListBox;

        protected DevExpress.Web.ASPxLabel m_lblMinStopTime;
        protected DevExpress.Web.ASPxSpinEdit m_spinMinInterval;
        protected DevExpress.Web.ASPxComboBox m_cbUnit;
        protected DevExpress.Web.ASPxLabel m_lblMinStopDistance;
        protected DevExpress.Web.ASPxSpinEdit m_seMinStopDistance;
        protected DevExpress.Web.ASPxCheckBox m_chkShowStreetNames;
        protected DevExpress.Web.ASPxButton m_btnReport;
        #endregion
    }
}
