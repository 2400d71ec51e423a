/*
 * Shows a checkbox as a clickable div whose CSS class reflects the state, with the state itself
 * kept in this hidden field as "1" or "0". Clicking runs a registered client function that flips
 * both the hidden value and the div's class, so the next postback carries the new state in Value.
 * Render writes the div first and then the hidden input.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CylaVan.WebConsole.Controls
{
    public class ImageCheckBox : HiddenField
    {
        /// <summary>
        /// These are CSS class names given to the div, not image paths; the client function
        /// receives the enabled checked and enabled unchecked names.
        /// </summary>
        static readonly string m_chkEn = "chkEnChk";
        static readonly string m_unchkEn = "chkEnUnChk";
        static readonly string m_dischk = "chkDisUnChk";

        [Bindable(true), DefaultValue(0), Description("Specifies Image for the Checked Image"), Category("Appearance")]
        public string ImageChecked
        {
            get
            {
                // Image settings are kept in ViewState so assigned values survive postbacks; null
                // means never set, and a default path is returned.
                string _ImageChecked = (string)ViewState["ImageChecked"];
                if (_ImageChecked == null)
                    return "Images/check_checked.png";
                return _ImageChecked;
            }
            set
            {
                ViewState["ImageChecked"] = value;
            }
        }

        [Bindable(true), DefaultValue(0), Description("Specifies Image for the Unchecked Image"), Category("Appearance")]
        public string ImageUnchecked
        {
            get
            {
                string _ImageUnchecked = (string)ViewState["ImageUnchecked"];
                if (_ImageUnchecked == null)
                    return "Images/check_empty.png";
                return _ImageUnchecked;
            }
            set
            {
                ViewState["ImageUnchecked"] = value;
            }
        }

        [Bindable(true), DefaultValue(0), Description("Specifies Image for the Disabled Checked Image"), Category("Appearance")]
        public string DisabledImageChecked
        {
            get
            {
                string _DisabledImageChecked = (string)ViewState["DisabledImageChecked"];
                if (_DisabledImageChecked == null)
                    return "Images/check_diz.png";
                return _DisabledImageChecked;
            }
            set
            {
                ViewState["DisabledImageChecked"] = value;
            }
        }

        [Bindable(true), DefaultValue(0), Description("Specifies Image for the Disabled Unchecked Image"), Category("Appearance")]
        public string DisabledImageUnchecked
        {
            get
            {
                string _DisabledImageUnchecked = (string)ViewState["DisabledImageUnchecked"];
                if (_DisabledImageUnchecked == null)
                    return "Images/check_diz.png";
                return _DisabledImageUnchecked;
            }
            set
            {
                ViewState["DisabledImageUnchecked"] = value;
            }
        }

        [Bindable(true), DefaultValue(0), Description("Show or hide the checkbox"), Category("Appearance")]
        public bool ShowCheckBox
        {
            get
            {
                // If the value was never set, it reads false.
                if (ViewState["ShowCheckBox"] == null)
                    return false;
                return (Boolean)ViewState["ShowCheckBox"]; ;
            }
            set
            {
                ViewState["ShowCheckBox"] = value;
            }
        }

        [DefaultValue(true)]
        public bool Enabled { get; set; }

        public bool Checked
        {
            get
            {
                // Only exactly "0" counts as unchecked; "1", empty or any other text reads as
                // checked.
                if (Value == "0")
                    return false;
                return true;
            }
            set
            {
                Value = value ? "1" : "0";
            }
        }


        public ImageCheckBox()
        {
            // Enabled is a plain auto-property, not ViewState, so it defaults to true on every
            // request unless set again.
            Enabled = true;
            Init += new EventHandler(imageCheckBox_Init);
        }

        void imageCheckBox_Init(object sender, EventArgs e)
        {
            // Setting "1" here makes the control start checked; on postback the posted value,
            // loaded after Init, replaces it.
            this.Value = "1";
            // The function finds the hidden field by id c and the div by c + "_Image", toggles
            // both, and after 5 ms calls a page-level toggleSelectedRadioVisible with the new
            // checked state.
            if (!Page.ClientScript.IsClientScriptBlockRegistered("ImageCheckBox"))
                Page.ClientScript.RegisterClientScriptBlock(typeof(ImageCheckBox), "ImageCheckBox", "function createImageCheckbox(c, iC, iU){var cO=document.getElementById(c);var iO = document.getElementById(c+ '_Image');var chk; if (cO.value=='1') { chk=false;cO.value='0'; iO.className = iU;} else {chk=true;cO.value='1'; iO.className = iC;}setTimeout(function(){toggleSelectedRadioVisible(chk);},5);}", true);
        }

        protected override void Render(HtmlTextWriter output)
        {
            // The div's id ClientID + "_Image" matches what the client function looks up.
            string jsFunName = "createImageCheckbox(\'" + ClientID + "\',\'" + m_chkEn + "\',\'" + m_unchkEn + "\');";
            HtmlGenericControl controlObject = new HtmlGenericControl("div") { ID = ClientID + "_Image" };
            if (Enabled)
            {
                controlObject.Attributes.Add("onclick", "javascript:" + jsFunName);
                controlObject.Attributes.Add("class", (Checked) ? m_chkEn : m_unchkEn);
            }
            else
                controlObject.Attributes.Add("class", m_dischk);

            controlObject.RenderControl(output);
            // The base class renders the hidden input with id ClientID, which the client function
            // reads and writes.
            base.Render(output);
        }
    }
}
