using System;
using System.Collections.Generic;
using GALVETIX.Time;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using NodaTime;
using CylaVan.ClientAPI;
using CylaVan.Objects;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Users;
using CylaVan.WebConsole.WebObjects;
using GALVETIX.License;
using GALVETIX.Logger;
using BelneLin.Network;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using CylaVan.Objects.Commands.Custom;
using CylaVan.Objects.Event_args;
using System.Text;
using GALVETIX.Map;
using CylaVan.WebConsole.Exceptions;
using DevExpress.XtraReports.UI;
using System.Xml.Serialization;
using System.Configuration;
using static CylaVan.Objects.Users.Permissions;
using CylaVan.Objects.Policies.UserActivity;
using CylaVan.Objects.Policies;

namespace CylaVan.WebConsole
{
    public partial class Default21 : Page
    {
        IndividualServerManager m_manager;

        /// <summary>
        /// Runs on every request, postbacks included; with no server manager the session is logged
        /// out and sent to the login page before any control is touched.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            m_manager = Settings.GetOrCreateServerManager(Response);
            if (m_manager == null)
            {
                Settings.Logout();
                FormsAuthentication.RedirectToLoginPage();
                // RedirectToLoginPage does not end the request; ended here so no postback or
                // callback handler runs without a server manager.
                Response.End();
                return;
            }

            ASPxWebControl.RegisterBaseScript(this.Page);
            // Visibility and formats are only set on the first load; postbacks rely on view state
            // keeping them.
            if (!Page.IsPostBack)
            {
                // The custom format is applied to both time editors together, so start and end
                // always display the same way.
                if (Settings.CustomDateTimeFormat != string.Empty)
                {
                    m_dtStart.EditFormat = m_dtEnd.EditFormat = EditFormat.Custom;
                    m_dtStart.EditFormatString = m_dtEnd.EditFormatString= Settings.CustomDateTimeFormat;
                }
                m_lblUser.Text = m_manager.Client.User.Caption;

                //test permission
                m_manager.Client.User.TestPermission(Permission.AllowRequestLocation);

                

                // Reporting needs both the licence feature and the user permission; either one
                // missing hides the tab.
                if (!LicenseValidator.TestFeature(LicenseFeatures.AllowReporting) || !m_manager.Client.User.TestPermission(Permission.AllowReports))
                {
                    m_tabBtnReports.Visible = false;
                }
                // Admins skip the text-message checks, so they always keep the text tab and the
                // send control.
                if (!m_manager.Client.User.Admin)
                {
                    if (!m_manager.Client.User.TestPermission(Permission.AllowTextMessages))
                    {
                        m_tabBtnText.Visible = false;
                        tabText.Visible = false;
                        container.Visible = false;
                        m_chkShowSMSOnMap.Visible= false ;
                    }

                    if (!m_manager.Client.User.TestPermission(Permission.AllowSendMessages))
                    {
                        sendTXTControl.Visible = false;
                    }
                }
                // Job tickets follow the same rule as reports: licence feature and user permission
                // must both be present.
                if (!LicenseValidator.TestFeature(LicenseFeatures.AllowJobTicketing) || !m_manager.Client.User.TestPermission(Permission.AllowJobTickets))
                {
                    m_tabBtnJobTickets.Visible = false;
                    tabJobTickets.Visible = false;
                }

                if (!m_manager.Client.User.TestPermission(Permission.AllowShowRoute))
                {
                    btnRoute.Visible = false;
                    btnClrRoute.Visible = false;
                }

                // The cookie only sets the initial display of the message container; without the
                // cookie its default styling stays.
                var optShowSmsOnMap = Request.Cookies["opt_showSMSonMap"];
                if (optShowSmsOnMap != null)
                container.Style["display"] = optShowSmsOnMap.Value.ToLower()== "true"? "": "none";
                Page.Header.DataBind();
            }
        }

        /// <summary>
        /// The registration check stops the key function from being emitted twice on one page; a
        /// missing setting yields a function that returns an empty string.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (!this.Page.ClientScript.IsStartupScriptRegistered(GetType(),"ThunderForestApiKey"))
            {
                string apiKey = System.Configuration.ConfigurationManager.AppSettings["ThunderForestApiKey"];
                var script = new System.Text.StringBuilder();
                script.Append("function getThunderForestApiKey(){");
                script.Append($"return '{apiKey ?? string.Empty}';}}");
                this.Page.ClientScript.RegisterStartupScript(GetType(), "ThunderForestApiKey", script.ToString(),true);
            }
        }
        protected void m_btnLogout_Click(object sender, EventArgs e)
        {
            Settings.Logout(m_manager);
            FormsAuthentication.RedirectToLoginPage();
        }

        /// <summary>
        /// The parameter is the device id and must parse as an int, or Convert throws; an unknown
        /// id leaves the labels unchanged.
        /// </summary>
        protected void ASPxPopupControl1_WindowCallback(object source, PopupWindowCallbackArgs e)
        {
            int id = Convert.ToInt32(e.Parameter);
            Device device = m_manager.Devices.FindById(id);
            var groups = m_manager.Groups.Export();
            if (device != null)
            {
                m_lblName.Text = device.Name;
                m_lblGroup.Text = calcDeviceGroups(device, groups);
                m_lblRadioID.Text = device.RadioID.ToString();
                m_lblMdcID.Text = device.MdcID.ToString();
                m_chkDisplay.Checked = device.HasTMS;
                m_chkGPS.Checked = device.HasGPS;
            }
        }

        /// <summary>
        /// The parameter lists node keys split on commas; nodes whose key is in the list end up
        /// unselected and all others selected.
        /// </summary>
        protected void m_popupUserActivity_WindowCallback(object source, PopupWindowCallbackArgs e)
        {
            string[] args = e.Parameter.Split(new char[] {','});
            IndividualServerManager manager;
            if (!Settings.GetServerManager(out manager))
                return;

            // Only the first active user-activity policy is used; with none, the tree is bound to
            // an empty list.
            var policyDescr = manager.Policies.Find(p => p.PolicyType == PolicyTypes.UserActivity && p.Active) as PolicyDescriptorUserActivity;
            var userActivityList =
                new List<UserActivityNodeData>(policyDescr?.UserActivityLists.Count ?? 0);
            if (policyDescr != null)
                foreach (PolicyDevicesListUserActivity activity in policyDescr.UserActivityLists)
                    userActivityList.Add(new UserActivityNodeData(activity));
            
                
            m_listUserActivities.DataSource = userActivityList;
            m_listUserActivities.DataBind();
            // Selection is set after DataBind because binding recreates the nodes.
            foreach (TreeListNode node in m_listUserActivities.Nodes)
            {
                node.Selected = !args.Contains(node.Key);
            }
        }

        /// <summary>
        /// Non-trunked devices with no home group and no radio groups show the "all" caption;
        /// otherwise the matching group names are joined with ", ", e.g. "North, Fleet".
        /// </summary>
        private string calcDeviceGroups(Device device, IEnumerable<DeviceGroup> groups)
        {
            if (device.DeviceType != DeviceTypes.Trunked && device.HomeGroupId == 0 &&
                device.RadioGroups.Count == 0)
                return Properties.Resources.Name_All;
            StringBuilder sb = new StringBuilder();
            foreach (DeviceGroup group in groups)
            {
                if (device.IsInRadioGroup(group.ID))
                {
                    if (sb.Length > 0)
                        sb.Append(", ");
                    sb.Append(group.Name);
                }
            }
            return sb.ToString();
        }

        protected void m_popupSendMessage_OnWindowCallback(object source, PopupWindowCallbackArgs e)
        {
            IndividualServerManager manager;
            if (!Settings.GetServerManager(out manager))
                return;
            
            // Capacity is a size hint only; the list also gets dispatchers, user groups and the
            // all-dispatchers entry.
            var list = new List<TextMessageRecipientNodeData>(manager.Groups.Count + manager.Devices.Count);
            
            // The all-dispatchers entry is always first and uses id 0 with the dispatcher-group
            // type.
            list.Add(new TextMessageRecipientNodeData(0, Properties.Resources.Name_AllDispatchers, RecipientType.DispatcherGroup));
            // The current user is left out so a dispatcher cannot pick themself as a recipient.
            foreach (UserInfo u in manager.GetVisibleUsers(true).Where(u=> u.ID!= manager.Client.User.ID))
            {
                list.Add(new TextMessageRecipientNodeData(u.ID, u.Caption, RecipientType.Dispatcher));
            }
            foreach (UserGroup ug in manager.UserGroups.GetSortedByName())
            {
                list.Add(new TextMessageRecipientNodeData(ug.ID, ug.Name, RecipientType.DispatcherGroup));
            }
            foreach (DeviceGroup df in manager.Groups.GetSortedByName())
            {
                list.Add(new TextMessageRecipientNodeData(df.ID, df.Name, RecipientType.RadioGroup));
            }
            // Locked devices and devices without text support are never offered as recipients.
            foreach (Device d in manager.Devices.GetSortedByName())
            {
                if(d.IsLocked)
                    continue;
                if (d.HasTMS)
                    list.Add(new TextMessageRecipientNodeData(d.ID, d.Name, RecipientType.Radio));
            }

            m_textMessageList.DataSource = list;
            m_textMessageList.DataBind();
        }
    }
}
