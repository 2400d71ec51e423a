/*
 * Fills the device selector of the drive-activity export parameter page and sets the page's report
 * title. During OnInit, before the base call, the checkbox combo is cleared and refilled with one
 * entry per device from the server manager, each showing the device name and carrying its ID as
 * the value. If no server manager is available, the list is left as it was.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using CylaVan.Objects;
using CylaVan.Objects.Commands.Custom;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Reporting;
using CylaVan.WebConsole.Controls;
using BelneLin.Reporting;

namespace CylaVan.WebConsole.Reports.GPSTraceDetail
{
    public class GPSTraceDetailExport : Page
    {
        protected HtmlForm form1;
        protected BaseReportParams m_paramsGPSTrace;
        protected ASPxLabel m_lblFilter;
        protected ASPxLabel m_lblStartDate;
        protected CheckComboBox m_radioListBox;
        protected ASPxLabel m_lblMinStopTime;
        protected ASPxSpinEdit m_spinMinInterval;
        protected ASPxComboBox m_cbUnit;
        protected ASPxLabel m_lblMinStopDistance;
        protected ASPxSpinEdit m_seMinStopDistance;
        protected ASPxCheckBox m_chkShowAllStates;
        protected ASPxButton m_btnReport;
        protected void Page_Load(object sender, EventArgs e)
        {
            m_paramsGPSTrace.ReportTitle = Resources.ReportGPSTraceDetail;
        }

        protected override void OnInit(EventArgs e)
        {
            IndividualServerManager manager;
            if (Settings.GetServerManager(out manager))
            {
                m_radioListBox.Clear();
                var devices = manager.Devices.ToList();
                // Ordinal comparison sorts by raw character codes, so 'Van10' comes before 'Van2'
                // and uppercase names come before lowercase ones.
                devices.Sort((d1, d2) => string.Compare(d1.Name, d2.Name, StringComparison.Ordinal));
                foreach (var device in devices)
                {
                    m_radioListBox.Add(device.Name, device.ID);
                }
            }
            base.OnInit(e);
        }
    }
}
