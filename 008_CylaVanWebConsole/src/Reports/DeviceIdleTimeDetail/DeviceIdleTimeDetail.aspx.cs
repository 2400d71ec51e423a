/*
 * Fills the idle-time report's parameter form. OnInit loads every device from the server manager
 * into the device picker, sorted by name, before the base init runs. Page_Load then sets the
 * report title and puts the current speed unit name into the speed label.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using CylaVan.WebConsole.Controls;

namespace CylaVan.WebConsole.Reports.DeviceIdleTimeDetail
{
	public class DeviceIdleTimeDetail : System.Web.UI.Page
	{
		protected HtmlForm form1;
		protected BaseReportParams m_paramsDeviceIdleDetail;
		protected ASPxLabel m_lblFilter;
		protected ASPxLabel m_lblRadio;
		protected CheckComboBox m_radioListBox;
		protected ASPxLabel m_lblSpeed;
		protected ASPxSpinEdit m_seSpin;
		protected ASPxButton m_btnReport;

		protected void Page_Load(object sender, EventArgs e)
		{
			m_paramsDeviceIdleDetail.ReportTitle = Resources.ReportIdleTime;
			// Any {0} in the label's existing text is replaced by the unit name.
			m_lblSpeed.Text = string.Format(m_lblSpeed.Text, BelneLin.Logic.Utils.UnitConverter.Speed_UnitName);
		}

		protected override void OnInit(EventArgs e)
		{
			// fill device list
			IndividualServerManager manager;
			if (Settings.GetServerManager(out manager))
			{
				m_radioListBox.Clear();
				List<CylaVan.Objects.Devices.Device> list = manager.Devices.ToList();
				// Ordinal comparison orders by character code, so "Zeta" sorts before "alpha".
				list.Sort((d1, d2) => string.Compare(d1.Name, d2.Name, StringComparison.Ordinal));
				foreach (CylaVan.Objects.Devices.Device device in list)
					m_radioListBox.Add(device.Name, device.ID);
			}
			base.OnInit(e);
		}
	}
}
