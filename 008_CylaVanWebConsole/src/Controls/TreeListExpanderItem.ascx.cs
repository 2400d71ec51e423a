/*
 * Backs one tree-list entry whose properties read and write the child controls declared alongside
 * it: name label, icon style, visibility checkbox, button table and expander row. The expanded
 * state is read from a hidden field. SetLastGps colours two indicator elements by GPS age and
 * fills the age and speed labels.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ServiceModel;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using BelneLin.Logic;
using GALVETIX.Time;

namespace CylaVan.WebConsole.Controls
{
    public partial class TreeListExpanderItem : System.Web.UI.UserControl
    {
        public string NameLabel
        {
            get { return m_lblName.Text; }
            set { m_lblName.Text = value; }
        }

        public string IconImage
        {
            get { return m_iconImg.Attributes["style"]; }
            // The getter returns the whole style declaration, not the URL that was passed in.
            set { m_iconImg.Attributes.Add("style", "background-image:url('" + value + "')"); }
        }

        public bool ShowEx
        {
            set
            {
                treeListEx.Visible = value;
                if (!value)
                {
                    treeListRoot.Attributes["class"] = "";
                }
            }
        }

        public bool Expanded
        {
            // Only the exact value "1" counts as expanded; an empty or any other value reads as
            // collapsed.
            get { return hdn.Value == "1"; }
        }

        public bool Checked
        {
            set { m_chkVisible.Checked = value; }
            get { return m_chkVisible.Checked; }
        }

        public bool ShowCheck
        {
            set
            {
                m_chkVisible.Visible = value;
                if (!value)
                {
                    // Collapses the cell so the hidden checkbox leaves no gap; setting true again
                    // does not restore the width.
                    m_chkTd.Style["width"] = "0px";
                }
            }
            get
            {
                return m_chkVisible.Visible;
            }
        }

        public bool EnableCheck
        {
            set
            {
                m_chkVisible.Enabled = value;
                if (!value)
                {
                    // Disabling also unchecks, and re-enabling does not bring back the earlier
                    // check state.
                    m_chkVisible.Checked = false;
                }
            }
            get
            {
                return m_chkVisible.Enabled;
            }
        }

        public bool ShowButtons
        {
            set
            {
                m_btnTable.Visible = value;
            }
            get
            {
                return m_btnTable.Visible;
            }
        }

        public void Expand()
        {
            // Only clears the display style; the hidden field is untouched, so Expanded does not
            // change.
            treeListEx.Style["display"] = "";
        }

        internal void SetLastGps(System.TimeSpan ts, double speed)
        {
            // Under 2 minutes is green, 2 to under 5 is yellow, anything older is red; e.g. 3.5
            // minutes gives yellow.
            if (ts.TotalMinutes < 2)
            {
                m_lastGpsImg.Attributes.Add("class", "treeGpsGreenSm");
                m_lastGpsImg2.Attributes.Add("class", "treeGpsGreenLg");
            }
            else if (ts.TotalMinutes < 5)
            {
                m_lastGpsImg.Attributes.Add("class", "treeGpsYelSm");
                m_lastGpsImg2.Attributes.Add("class", "treeGpsYelLg");
            }
            else
            {
                m_lastGpsImg.Attributes.Add("class", "treeGpsRedSm");
                m_lastGpsImg2.Attributes.Add("class", "treeGpsRedLg");
            }

            // 50 hours gives TotalDays 2.08, so "2 days ago"; 30 hours gives "1 day ago"; under a
            // day, 1h5m3s shows "01:05:03 ago".
            if(ts.TotalHours >= 24)
            {
                m_lblGPSAgo.Text = String.Format("{0} day{1} ago", ((int)ts.TotalDays), ts.TotalDays >= 2 ? "s" : "");
            }
            else
            {
                m_lblGPSAgo.Text = String.Format("{0} ago", ts.ToString(@"hh\:mm\:ss"));
            }
            
            // Speed arrives metric, is converted to the current unit and shown with one decimal.
            m_lblSpeed.Text = BelneLin.Logic.Utils.UnitConverter.Speed_MetricToCurrent(speed).ToString("0.0") + " " + BelneLin.Logic.Utils.UnitConverter.Speed_UnitName;
        }
    }
}
