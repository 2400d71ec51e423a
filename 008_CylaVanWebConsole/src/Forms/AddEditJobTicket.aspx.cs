/*
 * Add/edit dialog for a job ticket, chosen by the "id" query value. Init adds one drop-down row
 * per custom field. On first load, Page_Load fills the form from the ticket and locks fields the
 * ticket's state forbids editing. On postback, it writes the form values into a ticket object,
 * validates them, sends the ticket through the manager's client and closes the window, or shows
 * the error text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.Web;
using CylaVan.WebConsole.Exceptions;
using CylaVan.WebConsole.Helpers;
using CylaVan.Objects.JobTickets;
using GALVETIX.Time;


namespace CylaVan.WebConsole.Forms
{
    public class AddEditJobTicket : Page
    {
        protected HtmlForm form1;
        protected HtmlTable MainTable;
        protected ASPxLabel m_lblName;
        protected ASPxTextBox m_tbTicketId;
        protected ASPxLabel m_lblText;
        protected ASPxMemo m_tbText;
        protected ASPxCheckBox m_chkEnableDeadline;
        protected ASPxLabel m_lblEndTime;
        protected ASPxDateEdit m_dtEnd;
        protected ASPxHiddenField m_endDateUtc;
        protected ASPxLabel m_lblPriority;
        protected ASPxComboBox m_cbPriority;
        protected ASPxLabel m_lblComment;
        protected ASPxMemo m_tbComment;
        protected ASPxLabel m_lblError;
        protected ASPxButton m_btnOk;
        protected ASPxButton m_btnCancel;

        /// <summary>
        /// These are the combos made in Page_Init, kept so Page_Load can read and fill them; each
        /// ID "cb_" + field ID encodes which field it holds.
        /// </summary>
        readonly List<ASPxComboBox> m_customFields = new List<ASPxComboBox>();

        /// <summary>
        /// Built in Init on every request so the dynamic combos exist before posted values are
        /// loaded into them.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            IndividualServerManager manager;
            if (!Settings.GetServerManager(out manager))
            { throw new ClientNotFoundException(); }

            foreach (CustomJobTicketField jTField in manager.CustomJobTicketFieldCollection.Export())
            {
                HtmlTableRow newTr = new HtmlTableRow();
                HtmlTableCell col1Td = new HtmlTableCell();
                col1Td.Attributes.Add("class", "col1Width");
                HtmlTableCell col2Td = new HtmlTableCell();
                newTr.Cells.Add(col1Td);
                newTr.Cells.Add(col2Td);

                ASPxLabel lbl = new ASPxLabel();
                lbl.ID = "lbl_" + jTField.ID ;
                lbl.Font.Size = new FontUnit("8pt");
                lbl.Text = jTField.Name + ":";
                col1Td.Controls.Add(lbl);

                ASPxComboBox comboBox = new ASPxComboBox();
                comboBox.ID = "cb_" + jTField.ID ;
                comboBox.DropDownStyle = DropDownStyle.DropDownList;
                comboBox.MaxLength = 200;
                comboBox.Theme = "PlasticBlue";
                comboBox.Width = new Unit(100, UnitType.Percentage);
                foreach (string s in jTField.Templates.OrderBy(s => s))
                { comboBox.Items.Add(new ListEditItem(s)); }

                col2Td.Controls.Add(comboBox);
                m_customFields.Add(comboBox);
                // Each row is inserted at index 6, so a later field pushes earlier ones down:
                // fields A then B render with B above A.
                MainTable.Rows.Insert(6, newTr);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            IndividualServerManager manager;
            if (!Settings.GetServerManager(out manager))
            { throw new ClientNotFoundException(); }

            JobTicket jTicket;
            // A missing or empty id means a new ticket.
            var jTicketIdStr = Request.QueryString["id"];
            if (string.IsNullOrEmpty(jTicketIdStr))
            { jTicket = new JobTicket(); }
            else
            {
                int jTicketId;
                if (!int.TryParse(jTicketIdStr, out jTicketId))
                { throw new Exception("Wrong job ticket id"); }
                var origTicket = manager.JobTickets.FindById(jTicketId);
                if (origTicket == null)
                { throw new Exception("Job Ticket not found"); }
                // Edits go into a new JobTicket filled by Update from the stored one, and that
                // object is what AddUpdateJobTicket receives.
                jTicket = new JobTicket();
                jTicket.Update(origTicket);
            }

            if (IsPostBack)
            {
                jTicket.Description = m_tbText.Text;
                if (allowEdit(jTicket))
                {
                    // With the deadline off, MinValue stands for "no deadline"; otherwise the
                    // value comes from the hidden field's "endUtc" entry, not from the date
                    // editor.
                    jTicket.EndTimePlanned = !m_chkEnableDeadline.Checked
                        ? DateTimeEx.MinValue
                        : DateTimeEx.Parse(m_endDateUtc["endUtc"].ToString());
                    JobPriority priority = (JobPriority)Convert.ToByte((m_cbPriority.SelectedItem).Value);
                    jTicket.Priority = priority;
                    foreach (ASPxComboBox jTField in m_customFields)
                    {
                        int jTFieldId;
                        // For an ID like "cb_12", removing through the first underscore leaves
                        // "12".
                        if (int.TryParse(jTField.ID.Remove(0, jTField.ID.IndexOf("_", StringComparison.Ordinal) + 1), out jTFieldId))
                        {
                            string text = jTField.Text;
                            // An empty selection removes the field from the ticket; otherwise it
                            // is stored with the field's current name, and skipped if the field no
                            // longer exists.
                            if (string.IsNullOrEmpty(text))
                                jTicket.CustomFields.Remove(jTFieldId);
                            else
                            {
                                CustomJobTicketField jTCustomField = manager.CustomJobTicketFieldCollection.FindById(jTFieldId);
                                if (jTCustomField != null)
                                { jTicket.CustomFields[jTFieldId] = new KeyValuePair<string, string>(jTCustomField.Name, text); }
                            }
                        }
                    }
                }
                else
                {
                    // When not editable, the deadline controls are reset from the ticket so the
                    // redisplayed form shows the stored values.
                    m_chkEnableDeadline.Checked = jTicket.EndTimePlanned != DateTimeEx.MinValue;
                    if (m_chkEnableDeadline.Checked)
                    { m_dtEnd.Date = (DateTime)jTicket.EndTimePlanned; }
                }

                jTicket.Comment = m_tbComment.Text;

                string errorText;
                if (validate(jTicket, out errorText))
                {
                    manager.Client.AddUpdateJobTicket(jTicket);
                    Response.Write("<html><script>window.close();</script></html>");
                }
                else
                { m_lblError.Text = errorText; }
                // Returning skips the initial fill below, so posted values stay in the form when
                // validation fails.
                return;
            }

            // An empty ticket name leaves the textbox's existing text.
            m_tbTicketId.Text = jTicket.Name == string.Empty ? m_tbTicketId.Text : jTicket.Name;
            m_tbText.Text = jTicket.RawText;
            m_chkEnableDeadline.Checked = jTicket.EndTimePlanned != DateTimeEx.MinValue;
            // Without a deadline, the editor defaults to 15 minutes from now.
            m_dtEnd.Date = (DateTime)(jTicket.EndTimePlanned != DateTimeEx.MinValue ? jTicket.EndTimePlanned : DateTimeEx.Now.AddMinutes(15));
            // Priority value n selects item n-1, so priority 1 is the first item.
            m_cbPriority.SelectedIndex = (int)jTicket.Priority - 1;
            m_tbComment.Text = jTicket.Comment;
            foreach (ASPxComboBox jTField in m_customFields)
            {
                int jTFieldId;
                KeyValuePair<string, string> field;
                if (int.TryParse(jTField.ID.Remove(0, jTField.ID.IndexOf("_", StringComparison.Ordinal) + 1), out jTFieldId) && jTicket.CustomFields.TryGetValue(jTFieldId, out field))
                { jTField.Text = field.Value; }
            }
            if (allowEdit(jTicket))
            { m_dtEnd.ClientEnabled = m_chkEnableDeadline.Checked; }
            else
            {
                m_tbTicketId.ReadOnly = true;
                m_tbText.ReadOnly = true;
                m_tbText.ClientEnabled = false;
                m_cbPriority.ClientEnabled = false;
                m_chkEnableDeadline.ClientEnabled = false;
                m_dtEnd.ClientEnabled = false;
                foreach (ASPxComboBox jTField in m_customFields)
                {
                    jTField.ClientEnabled = false;
                }
            }
            // The comment stays editable, even on locked tickets, until the ticket is completed.
            m_tbComment.ClientEnabled = jTicket.IsCompleted ? false : true;
            m_tbText.Focus();
        }

        /// <summary>
        /// Editing is allowed only for an active ticket that has not expired.
        /// </summary>
        private bool allowEdit(JobTicket jobTicket)
        { return !jobTicket.IsExpired && jobTicket.Status == JobStatus.JobActive; }

        private bool validate(JobTicket jobTicket, out string errorText)
        {
            errorText = string.Empty;
            // An expired ticket passes with no checks at all.
            if (jobTicket.IsExpired) //expired
            { return true; }

            if (string.IsNullOrEmpty(jobTicket.Description))
            {
                errorText += "Text must not be empty" + Environment.NewLine;
                return false;
            }

            // An enabled deadline in the past is rejected.
            if (m_chkEnableDeadline.Checked && jobTicket.EndTimePlanned < DateTimeEx.Now)
            {
                errorText += "Wrong Date" + Environment.NewLine;
                return false;
            }

            // An active ticket whose set deadline is already past is also rejected, whatever the
            // checkbox state.
            if (jobTicket.Status == JobStatus.JobActive && jobTicket.EndTimePlanned != DateTimeEx.MinValue && jobTicket.EndTimePlanned < DateTimeEx.Now)
            {
                errorText += "Wrong Date" + Environment.NewLine;
                return false;
            }

            return true;
        }
    }
}
