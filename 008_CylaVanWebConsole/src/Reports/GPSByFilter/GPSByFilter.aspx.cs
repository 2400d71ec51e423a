/*
 * Builds the parameter form for a report page. During init it fills the checkable device list with
 * every device from the server manager, sorted by name, before the base init runs. On load it sets
 * the report title on the shared parameter control from a resource string.
 */
using System;
using System.Linq;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using CylaVan.Objects;
using CylaVan.Objects.Devices;
using CylaVan.WebConsole.Controls;

namespace CylaVan.WebConsole.Reports.GPSByFilter
{
	public class GPSByFilter1 : System.Web.UI.Page
	{
		protected HtmlForm form1;
		protected BaseReportParams m_paramsGpsByFilter;
		protected ASPxLabel m_lblFilter;
		protected ASPxLabel m_lblRadio;
		protected CheckComboBox m_radioListBox;
		protected ASPxLabel m_lblRadio0;
		protected ASPxSpinEdit m_spinMinInterval;
		protected ASPxComboBox m_cbUnit;
		protected ASPxCheckBox m_chkShowStreetNames;
		protected ASPxButton m_btnReport;

		protected void Page_Load(object sender, EventArgs e)
		{
			m_paramsGpsByFilter.ReportTitle = Resources.ReportGPSByFilter;
		}

		protected override void OnInit(EventArgs e)
		{
			IndividualServerManager im;
			// When no server manager is returned, the list is neither cleared nor filled.
			if (Settings.GetServerManager(out im))
			{
				m_radioListBox.Clear();
				var devs = im.Devices.ToList();
				// Ordinal comparison sorts by raw character codes, so case matters: "Zeta" lists
				// before "alpha".
				devs.Sort((d1, d2) => string.Compare(d1.Name, d2.Name, StringComparison.Ordinal));
				foreach (Device d in devs)
				{
					// Each entry shows the device name and carries the device ID as its value.
					m_radioListBox.Add(d.Name, d.ID);
				}
			}

			base.OnInit(e);
		}
	}
}
