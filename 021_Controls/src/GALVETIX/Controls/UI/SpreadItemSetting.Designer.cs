namespace Galvetix.Controls.UI {
    partial class SpreadItemSetting {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpreadItemSetting));
            this.pnScreen = new System.Windows.Forms.Panel();
            this.txtSaveSetName = new ucTextBox();
            this.btnBottom = new ucButton();
            this.btnTop = new ucButton();
            this.cmbSaveSettingList = new ucComboBox();
            this.btnDown = new ucButton();
            this.btnUp = new ucButton();
            this.pnFooter = new System.Windows.Forms.Panel();
            this.btnCnacel = new ucButton();
            this.btnSetting = new ucButton();
            this.btnDelete = new ucButton();
            this.pnHeader = new System.Windows.Forms.Panel();
            this.picIcon = new ucCircleIcon();
            this.lblTitle = new GrapeCity.Win.Buttons.GcLabel();
            this.spItemList = new FarPoint.Win.Spread.FpSpread(FarPoint.Win.Spread.LegacyBehaviors.None, resources.GetObject("pnScreen.Controls"));
            this.spItemList_Sheet1 = this.spItemList.GetSheet(0);
            this.pnHorizontalLine = new System.Windows.Forms.Panel();
            this.lblAnnotation = new GrapeCity.Win.Buttons.GcLabel();
            this.pnScreen.SuspendLayout();
            this.pnFooter.SuspendLayout();
            this.pnHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spItemList)).BeginInit();
            this.SuspendLayout();
            // 
            // pnScreen
            // 
            this.pnScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnScreen.BackColor = System.Drawing.Color.White;
            this.pnScreen.Controls.Add(this.txtSaveSetName);
            this.pnScreen.Controls.Add(this.btnBottom);
            this.pnScreen.Controls.Add(this.btnTop);
            this.pnScreen.Controls.Add(this.cmbSaveSettingList);
            this.pnScreen.Controls.Add(this.btnDown);
            this.pnScreen.Controls.Add(this.btnUp);
            this.pnScreen.Controls.Add(this.pnFooter);
            this.pnScreen.Controls.Add(this.pnHeader);
            this.pnScreen.Controls.Add(this.spItemList);
            this.pnScreen.Controls.Add(this.pnHorizontalLine);
            this.pnScreen.Controls.Add(this.lblAnnotation);
            this.pnScreen.Location = new System.Drawing.Point(0, 0);
            this.pnScreen.Margin = new System.Windows.Forms.Padding(0);
            this.pnScreen.Name = "pnScreen";
            this.pnScreen.Size = new System.Drawing.Size(750, 620);
            this.pnScreen.TabIndex = 0;
            // 
            // txtSaveSetName
            // 
            this.txtSaveSetName.AllowDataCheck = true;
            this.txtSaveSetName.AllowNextBackShortCut = true;
            this.txtSaveSetName.AllowSpace = GrapeCity.Win.Editors.AllowSpace.Both;
            this.txtSaveSetName.AllowToolTip = true;
            this.txtSaveSetName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSaveSetName.BgColor = System.Drawing.Color.White;
            this.txtSaveSetName.Border = true;
            this.txtSaveSetName.BorderColor = System.Drawing.Color.LightGray;
            this.txtSaveSetName.CaretHide = false;
            this.txtSaveSetName.Disable = false;
            this.txtSaveSetName.ErrorMessageShow = true;
            this.txtSaveSetName.ErrorMsgFontSize = 0;
            this.txtSaveSetName.ExitOnLastChar = false;
            this.txtSaveSetName.HelpId = "CMN001_002";
            this.txtSaveSetName.HighlightText = true;
            this.txtSaveSetName.InputText = "";
            this.txtSaveSetName.InputTextFormat = "";
            this.txtSaveSetName.LineSpace = 0;
            this.txtSaveSetName.Location = new System.Drawing.Point(260, 120);
            this.txtSaveSetName.Mandatory = true;
            this.txtSaveSetName.Margin = new System.Windows.Forms.Padding(10, 10, 20, 0);
            this.txtSaveSetName.MaxLength = 20;
            this.txtSaveSetName.MaxLengthUnit = GrapeCity.Win.Editors.LengthUnit.Byte;
            this.txtSaveSetName.MultiRow = false;
            this.txtSaveSetName.Name = "txtSaveSetName";
            this.txtSaveSetName.PlaceHolderShow = false;
            this.txtSaveSetName.PlaceHolderText = "保存済み設定名称";
            this.txtSaveSetName.ReadOnly = false;
            this.txtSaveSetName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtSaveSetName.SelectionLength = 0;
            this.txtSaveSetName.SelectionStart = 0;
            this.txtSaveSetName.Size = new System.Drawing.Size(470, 30);
            this.txtSaveSetName.TabIndex = 36;
            this.txtSaveSetName.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSaveSetName.ToolTipMessage = "";
            // 
            // btnBottom
            // 
            this.btnBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBottom.ApplyStyle = ucButton.ButtonStyle.Custom;
            this.btnBottom.AutoShrink = true;
            this.btnBottom.BackColorSet.Disable = System.Drawing.SystemColors.ControlDark;
            this.btnBottom.BackColorSet.Hover = System.Drawing.Color.FromArgb(240, 243, 250);
            this.btnBottom.BackColorSet.Normal = System.Drawing.Color.White;
            this.btnBottom.BackColorSet.Selected = System.Drawing.Color.FromArgb(200, 212, 235);
            this.btnBottom.BorderColorSet.Disable = System.Drawing.Color.Transparent;
            this.btnBottom.BorderColorSet.Hover = System.Drawing.Color.FromArgb(115, 159, 238);
            this.btnBottom.BorderColorSet.Normal = System.Drawing.Color.Transparent;
            this.btnBottom.BorderColorSet.Selected = System.Drawing.Color.Transparent;
            this.btnBottom.BtnBorder = true;
            this.btnBottom.ContentMargin = new System.Windows.Forms.Padding(5);
            this.btnBottom.DebugDisable = true;
            this.btnBottom.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnBottom.EnableIcon = true;
            this.btnBottom.EnableTitle = false;
            this.btnBottom.IconColorSet.Disable = System.Drawing.Color.Gray;
            this.btnBottom.IconColorSet.Hover = System.Drawing.Color.Empty;
            this.btnBottom.IconColorSet.Normal = System.Drawing.Color.FromArgb(65, 109, 191);
            this.btnBottom.IconColorSet.Selected = System.Drawing.Color.Empty;
            this.btnBottom.IconKey = IconKey.ARROWMOSTUNDER;
            this.btnBottom.IconSize = new System.Drawing.Size(30, 30);
            this.btnBottom.IconTextSpace = 0;
            this.btnBottom.Location = new System.Drawing.Point(20, 440);
            this.btnBottom.Margin = new System.Windows.Forms.Padding(20, 0, 10, 10);
            this.btnBottom.Name = "btnBottom";
            this.btnBottom.Pushable = true;
            this.btnBottom.Shortcut = System.Windows.Forms.Keys.None;
            this.btnBottom.Size = new System.Drawing.Size(40, 40);
            this.btnBottom.TabIndex = 35;
            this.btnBottom.Title = "";
            this.btnBottom.TitleColorSet.Disable = System.Drawing.Color.Gray;
            this.btnBottom.TitleColorSet.Hover = System.Drawing.Color.Empty;
            this.btnBottom.TitleColorSet.Normal = System.Drawing.Color.Black;
            this.btnBottom.TitleColorSet.Selected = System.Drawing.Color.Empty;
            this.btnBottom.TitleFont = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnBottom.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
            this.btnBottom.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
            this.btnBottom.ToolTipMessage = "";
            this.btnBottom.Click += new System.EventHandler(this.btnItemBottom_Click);
            // 
            // btnTop
            // 
            this.btnTop.ApplyStyle = ucButton.ButtonStyle.Custom;
            this.btnTop.AutoShrink = true;
            this.btnTop.BackColorSet.Disable = System.Drawing.SystemColors.ControlDark;
            this.btnTop.BackColorSet.Hover = System.Drawing.Color.FromArgb(240, 243, 250);
            this.btnTop.BackColorSet.Normal = System.Drawing.Color.White;
            this.btnTop.BackColorSet.Selected = System.Drawing.Color.FromArgb(200, 212, 235);
            this.btnTop.BorderColorSet.Disable = System.Drawing.Color.Transparent;
            this.btnTop.BorderColorSet.Hover = System.Drawing.Color.FromArgb(115, 159, 238);
            this.btnTop.BorderColorSet.Normal = System.Drawing.Color.Transparent;
            this.btnTop.BorderColorSet.Selected = System.Drawing.Color.Transparent;
            this.btnTop.BtnBorder = true;
            this.btnTop.ContentMargin = new System.Windows.Forms.Padding(5);
            this.btnTop.DebugDisable = true;
            this.btnTop.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnTop.EnableIcon = true;
            this.btnTop.EnableTitle = false;
            this.btnTop.IconColorSet.Disable = System.Drawing.Color.Gray;
            this.btnTop.IconColorSet.Hover = System.Drawing.Color.Empty;
            this.btnTop.IconColorSet.Normal = System.Drawing.Color.FromArgb(65, 109, 191);
            this.btnTop.IconColorSet.Selected = System.Drawing.Color.Empty;
            this.btnTop.IconKey = IconKey.ARROWMOSTTOP;
            this.btnTop.IconSize = new System.Drawing.Size(30, 30);
            this.btnTop.IconTextSpace = 0;
            this.btnTop.Location = new System.Drawing.Point(20, 240);
            this.btnTop.Margin = new System.Windows.Forms.Padding(20, 10, 10, 0);
            this.btnTop.Name = "btnTop";
            this.btnTop.Pushable = true;
            this.btnTop.Shortcut = System.Windows.Forms.Keys.None;
            this.btnTop.Size = new System.Drawing.Size(40, 40);
            this.btnTop.TabIndex = 34;
            this.btnTop.Title = "";
            this.btnTop.TitleColorSet.Disable = System.Drawing.Color.Gray;
            this.btnTop.TitleColorSet.Hover = System.Drawing.Color.Empty;
            this.btnTop.TitleColorSet.Normal = System.Drawing.Color.Black;
            this.btnTop.TitleColorSet.Selected = System.Drawing.Color.Empty;
            this.btnTop.TitleFont = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnTop.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
            this.btnTop.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
            this.btnTop.ToolTipMessage = "";
            this.btnTop.Click += new System.EventHandler(this.btnItemTop_Click);
            // 
            // cmbSaveSettingList
            // 
            this.cmbSaveSettingList.AllowNextBackShortCut = true;
            this.cmbSaveSettingList.BgColor = System.Drawing.Color.White;
            this.cmbSaveSettingList.Border = true;
            this.cmbSaveSettingList.BorderColor = System.Drawing.Color.LightGray;
            this.cmbSaveSettingList.DDLStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSaveSettingList.Disable = false;
            this.cmbSaveSettingList.ErrorMessageShow = true;
            this.cmbSaveSettingList.ErrorMsgFontSize = 0;
            this.cmbSaveSettingList.HelpId = "CMN001_001";
            this.cmbSaveSettingList.HighlightText = false;
            this.cmbSaveSettingList.ListHeaderShow = false;
            this.cmbSaveSettingList.Location = new System.Drawing.Point(70, 120);
            this.cmbSaveSettingList.Mandatory = false;
            this.cmbSaveSettingList.Margin = new System.Windows.Forms.Padding(0);
            this.cmbSaveSettingList.MultiColumnDispIndex = "1";
            this.cmbSaveSettingList.MultiColumnSeparator = ":";
            this.cmbSaveSettingList.Name = "cmbSaveSettingList";
            this.cmbSaveSettingList.PlaceHolderShow = false;
            this.cmbSaveSettingList.PlaceHolderText = "保存済み設定を選択";
            this.cmbSaveSettingList.SelectIndex = -1;
            this.cmbSaveSettingList.SelectText = "";
            this.cmbSaveSettingList.SelectValue = "";
            this.cmbSaveSettingList.ShowColumn = 0;
            this.cmbSaveSettingList.Size = new System.Drawing.Size(180, 30);
            this.cmbSaveSettingList.SpinOnWheel = false;
            this.cmbSaveSettingList.TabIndex = 33;
            this.cmbSaveSettingList.ToolTipMessage = "";
            this.cmbSaveSettingList.UcComboBox_SelectIndexChanged += new System.EventHandler(this.cmbSaveSettingList_SelectIndexChanged);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDown.ApplyStyle = ucButton.ButtonStyle.Custom;
            this.btnDown.AutoShrink = true;
            this.btnDown.BackColorSet.Disable = System.Drawing.SystemColors.ControlDark;
            this.btnDown.BackColorSet.Hover = System.Drawing.Color.FromArgb(240, 243, 250);
            this.btnDown.BackColorSet.Normal = System.Drawing.Color.White;
            this.btnDown.BackColorSet.Selected = System.Drawing.Color.FromArgb(200, 212, 235);
            this.btnDown.BorderColorSet.Disable = System.Drawing.Color.Transparent;
            this.btnDown.BorderColorSet.Hover = System.Drawing.Color.FromArgb(115, 159, 238);
            this.btnDown.BorderColorSet.Normal = System.Drawing.Color.Transparent;
            this.btnDown.BorderColorSet.Selected = System.Drawing.Color.Transparent;
            this.btnDown.BtnBorder = true;
            this.btnDown.ContentMargin = new System.Windows.Forms.Padding(5);
            this.btnDown.DebugDisable = true;
            this.btnDown.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDown.EnableIcon = true;
            this.btnDown.EnableTitle = false;
            this.btnDown.IconColorSet.Disable = System.Drawing.Color.Gray;
            this.btnDown.IconColorSet.Hover = System.Drawing.Color.Empty;
            this.btnDown.IconColorSet.Normal = System.Drawing.Color.FromArgb(65, 109, 191);
            this.btnDown.IconColorSet.Selected = System.Drawing.Color.Empty;
            this.btnDown.IconKey = IconKey.ARROWBOTTOM;
            this.btnDown.IconSize = new System.Drawing.Size(30, 30);
            this.btnDown.IconTextSpace = 0;
            this.btnDown.Location = new System.Drawing.Point(20, 390);
            this.btnDown.Margin = new System.Windows.Forms.Padding(20, 20, 10, 10);
            this.btnDown.Name = "btnDown";
            this.btnDown.Pushable = true;
            this.btnDown.Shortcut = System.Windows.Forms.Keys.None;
            this.btnDown.Size = new System.Drawing.Size(40, 40);
            this.btnDown.TabIndex = 32;
            this.btnDown.Title = "";
            this.btnDown.TitleColorSet.Disable = System.Drawing.Color.Gray;
            this.btnDown.TitleColorSet.Hover = System.Drawing.Color.Empty;
            this.btnDown.TitleColorSet.Normal = System.Drawing.Color.Black;
            this.btnDown.TitleColorSet.Selected = System.Drawing.Color.Empty;
            this.btnDown.TitleFont = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDown.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
            this.btnDown.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
            this.btnDown.ToolTipMessage = "";
            this.btnDown.Click += new System.EventHandler(this.btnItemDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.ApplyStyle = ucButton.ButtonStyle.Custom;
            this.btnUp.AutoShrink = true;
            this.btnUp.BackColorSet.Disable = System.Drawing.SystemColors.ControlDark;
            this.btnUp.BackColorSet.Hover = System.Drawing.Color.FromArgb(240, 243, 250);
            this.btnUp.BackColorSet.Normal = System.Drawing.Color.White;
            this.btnUp.BackColorSet.Selected = System.Drawing.Color.FromArgb(200, 212, 235);
            this.btnUp.BorderColorSet.Disable = System.Drawing.Color.Transparent;
            this.btnUp.BorderColorSet.Hover = System.Drawing.Color.FromArgb(115, 159, 238);
            this.btnUp.BorderColorSet.Normal = System.Drawing.Color.Transparent;
            this.btnUp.BorderColorSet.Selected = System.Drawing.Color.Transparent;
            this.btnUp.BtnBorder = true;
            this.btnUp.ContentMargin = new System.Windows.Forms.Padding(5);
            this.btnUp.DebugDisable = true;
            this.btnUp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnUp.EnableIcon = true;
            this.btnUp.EnableTitle = false;
            this.btnUp.IconColorSet.Disable = System.Drawing.Color.Gray;
            this.btnUp.IconColorSet.Hover = System.Drawing.Color.Empty;
            this.btnUp.IconColorSet.Normal = System.Drawing.Color.FromArgb(65, 109, 191);
            this.btnUp.IconColorSet.Selected = System.Drawing.Color.Empty;
            this.btnUp.IconKey = IconKey.ARROWTOP;
            this.btnUp.IconSize = new System.Drawing.Size(30, 30);
            this.btnUp.IconTextSpace = 0;
            this.btnUp.Location = new System.Drawing.Point(20, 290);
            this.btnUp.Margin = new System.Windows.Forms.Padding(20, 10, 10, 20);
            this.btnUp.Name = "btnUp";
            this.btnUp.Pushable = true;
            this.btnUp.Shortcut = System.Windows.Forms.Keys.None;
            this.btnUp.Size = new System.Drawing.Size(40, 40);
            this.btnUp.TabIndex = 31;
            this.btnUp.Title = "";
            this.btnUp.TitleColorSet.Disable = System.Drawing.Color.Gray;
            this.btnUp.TitleColorSet.Hover = System.Drawing.Color.Empty;
            this.btnUp.TitleColorSet.Normal = System.Drawing.Color.Black;
            this.btnUp.TitleColorSet.Selected = System.Drawing.Color.Empty;
            this.btnUp.TitleFont = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnUp.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
            this.btnUp.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
            this.btnUp.ToolTipMessage = "";
            this.btnUp.Click += new System.EventHandler(this.btnItemUp_Click);
            // 
            // pnFooter
            // 
            this.pnFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnFooter.BackColor = System.Drawing.SystemColors.Control;
            this.pnFooter.Controls.Add(this.btnCnacel);
            this.pnFooter.Controls.Add(this.btnSetting);
            this.pnFooter.Controls.Add(this.btnDelete);
            this.pnFooter.Location = new System.Drawing.Point(0, 570);
            this.pnFooter.Margin = new System.Windows.Forms.Padding(0);
            this.pnFooter.Name = "pnFooter";
            this.pnFooter.Size = new System.Drawing.Size(750, 50);
            this.pnFooter.TabIndex = 30;
            // 
            // btnCnacel
            // 
            this.btnCnacel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCnacel.ApplyStyle = ucButton.ButtonStyle.Normal;
            this.btnCnacel.AutoShrink = true;
            this.btnCnacel.BackColorSet.Disable = System.Drawing.SystemColors.ControlDark;
            this.btnCnacel.BackColorSet.Hover = System.Drawing.Color.FromArgb(240, 243, 250);
            this.btnCnacel.BackColorSet.Normal = System.Drawing.Color.White;
            this.btnCnacel.BackColorSet.Selected = System.Drawing.Color.FromArgb(200, 212, 235);
            this.btnCnacel.BorderColorSet.Disable = System.Drawing.SystemColors.ControlDark;
            this.btnCnacel.BorderColorSet.Hover = System.Drawing.Color.FromArgb(115, 159, 238);
            this.btnCnacel.BorderColorSet.Normal = System.Drawing.Color.LightGray;
            this.btnCnacel.BorderColorSet.Selected = System.Drawing.Color.FromArgb(115, 159, 238);
            this.btnCnacel.BtnBorder = true;
            this.btnCnacel.ContentMargin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnCnacel.DebugDisable = true;
            this.btnCnacel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCnacel.EnableIcon = false;
            this.btnCnacel.EnableTitle = true;
            this.btnCnacel.IconColorSet.Disable = System.Drawing.Color.Gray;
            this.btnCnacel.IconColorSet.Hover = System.Drawing.Color.Empty;
            this.btnCnacel.IconColorSet.Normal = System.Drawing.Color.FromArgb(65, 109, 191);
            this.btnCnacel.IconColorSet.Selected = System.Drawing.Color.Empty;
            this.btnCnacel.IconKey = IconKey.NONE;
            this.btnCnacel.IconSize = new System.Drawing.Size(20, 20);
            this.btnCnacel.IconTextSpace = 0;
            this.btnCnacel.Location = new System.Drawing.Point(560, 10);
            this.btnCnacel.Margin = new System.Windows.Forms.Padding(0, 10, 10, 10);
            this.btnCnacel.Name = "btnCnacel";
            this.btnCnacel.Pushable = true;
            this.btnCnacel.Shortcut = System.Windows.Forms.Keys.None;
            this.btnCnacel.Size = new System.Drawing.Size(80, 30);
            this.btnCnacel.TabIndex = 33;
            this.btnCnacel.Title = "キャンセル";
            this.btnCnacel.TitleColorSet.Disable = System.Drawing.Color.Gray;
            this.btnCnacel.TitleColorSet.Hover = System.Drawing.Color.Empty;
            this.btnCnacel.TitleColorSet.Normal = System.Drawing.Color.Black;
            this.btnCnacel.TitleColorSet.Selected = System.Drawing.Color.Empty;
            this.btnCnacel.TitleFont = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCnacel.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
            this.btnCnacel.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
            this.btnCnacel.ToolTipMessage = "";
            this.btnCnacel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetting.ApplyStyle = ucButton.ButtonStyle.Blue;
            this.btnSetting.AutoShrink = true;
            this.btnSetting.BackColorSet.Disable = System.Drawing.Color.FromArgb(35, 37, 65);
            this.btnSetting.BackColorSet.Hover = System.Drawing.Color.FromArgb(54, 91, 160);
            this.btnSetting.BackColorSet.Normal = System.Drawing.Color.FromArgb(65, 109, 191);
            this.btnSetting.BackColorSet.Selected = System.Drawing.Color.FromArgb(42, 73, 130);
            this.btnSetting.BorderColorSet.Disable = System.Drawing.Color.Black;
            this.btnSetting.BorderColorSet.Hover = System.Drawing.Color.Black;
            this.btnSetting.BorderColorSet.Normal = System.Drawing.Color.FromArgb(65, 109, 191);
            this.btnSetting.BorderColorSet.Selected = System.Drawing.Color.FromArgb(200, 212, 235);
            this.btnSetting.BtnBorder = true;
            this.btnSetting.ContentMargin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnSetting.DebugDisable = true;
            this.btnSetting.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSetting.EnableIcon = false;
            this.btnSetting.EnableTitle = true;
            this.btnSetting.IconColorSet.Disable = System.Drawing.Color.Gray;
            this.btnSetting.IconColorSet.Hover = System.Drawing.Color.Empty;
            this.btnSetting.IconColorSet.Normal = System.Drawing.Color.White;
            this.btnSetting.IconColorSet.Selected = System.Drawing.Color.Empty;
            this.btnSetting.IconKey = IconKey.NONE;
            this.btnSetting.IconSize = new System.Drawing.Size(20, 20);
            this.btnSetting.IconTextSpace = 0;
            this.btnSetting.Location = new System.Drawing.Point(650, 10);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0, 10, 20, 10);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Pushable = true;
            this.btnSetting.Shortcut = System.Windows.Forms.Keys.None;
            this.btnSetting.Size = new System.Drawing.Size(80, 30);
            this.btnSetting.TabIndex = 32;
            this.btnSetting.Title = "設定する";
            this.btnSetting.TitleColorSet.Disable = System.Drawing.SystemColors.GrayText;
            this.btnSetting.TitleColorSet.Hover = System.Drawing.Color.Empty;
            this.btnSetting.TitleColorSet.Normal = System.Drawing.Color.White;
            this.btnSetting.TitleColorSet.Selected = System.Drawing.Color.Empty;
            this.btnSetting.TitleFont = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSetting.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
            this.btnSetting.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
            this.btnSetting.ToolTipMessage = "";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.ApplyStyle = ucButton.ButtonStyle.Normal;
            this.btnDelete.AutoShrink = true;
            this.btnDelete.BackColorSet.Disable = System.Drawing.SystemColors.ControlDark;
            this.btnDelete.BackColorSet.Hover = System.Drawing.Color.FromArgb(240, 243, 250);
            this.btnDelete.BackColorSet.Normal = System.Drawing.Color.White;
            this.btnDelete.BackColorSet.Selected = System.Drawing.Color.FromArgb(200, 212, 235);
            this.btnDelete.BorderColorSet.Disable = System.Drawing.SystemColors.ControlDark;
            this.btnDelete.BorderColorSet.Hover = System.Drawing.Color.FromArgb(115, 159, 238);
            this.btnDelete.BorderColorSet.Normal = System.Drawing.Color.LightGray;
            this.btnDelete.BorderColorSet.Selected = System.Drawing.Color.FromArgb(115, 159, 238);
            this.btnDelete.BtnBorder = true;
            this.btnDelete.ContentMargin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnDelete.DebugDisable = true;
            this.btnDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDelete.EnableIcon = false;
            this.btnDelete.EnableTitle = true;
            this.btnDelete.IconColorSet.Disable = System.Drawing.Color.Gray;
            this.btnDelete.IconColorSet.Hover = System.Drawing.Color.Empty;
            this.btnDelete.IconColorSet.Normal = System.Drawing.Color.FromArgb(65, 109, 191);
            this.btnDelete.IconColorSet.Selected = System.Drawing.Color.Empty;
            this.btnDelete.IconKey = IconKey.NONE;
            this.btnDelete.IconSize = new System.Drawing.Size(20, 20);
            this.btnDelete.IconTextSpace = 0;
            this.btnDelete.Location = new System.Drawing.Point(20, 10);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(20, 10, 0, 10);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Pushable = true;
            this.btnDelete.Shortcut = System.Windows.Forms.Keys.None;
            this.btnDelete.Size = new System.Drawing.Size(80, 30);
            this.btnDelete.TabIndex = 31;
            this.btnDelete.Title = "削除";
            this.btnDelete.TitleColorSet.Disable = System.Drawing.Color.Gray;
            this.btnDelete.TitleColorSet.Hover = System.Drawing.Color.Empty;
            this.btnDelete.TitleColorSet.Normal = System.Drawing.Color.Black;
            this.btnDelete.TitleColorSet.Selected = System.Drawing.Color.Empty;
            this.btnDelete.TitleFont = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDelete.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
            this.btnDelete.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
            this.btnDelete.ToolTipMessage = "";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // pnHeader
            // 
            this.pnHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnHeader.Controls.Add(this.picIcon);
            this.pnHeader.Controls.Add(this.lblTitle);
            this.pnHeader.Location = new System.Drawing.Point(0, 0);
            this.pnHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnHeader.Name = "pnHeader";
            this.pnHeader.Size = new System.Drawing.Size(750, 70);
            this.pnHeader.TabIndex = 29;
            // 
            // picIcon
            // 
            this.picIcon.CircleColor = System.Drawing.Color.FromArgb(240, 243, 250);
            this.picIcon.CircleSize = 50;
            this.picIcon.Icon = IconKey.ITEMSETTING;
            this.picIcon.IconColor = System.Drawing.Color.FromArgb(65, 109, 191);
            this.picIcon.IconSize = new System.Drawing.Size(30, 30);
            this.picIcon.Location = new System.Drawing.Point(20, 10);
            this.picIcon.Margin = new System.Windows.Forms.Padding(20, 10, 10, 10);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(50, 50);
            this.picIcon.TabIndex = 1;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoShrink = true;
            this.lblTitle.Font = new System.Drawing.Font("メイリオ", 20.25F);
            this.lblTitle.Location = new System.Drawing.Point(90, 10);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(10, 20, 20, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(640, 50);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "タイトル";
            this.lblTitle.TextVAlign = GrapeCity.Win.Common.TextVAlign.Bottom;
            // 
            // spItemList
            // 
            this.spItemList.AccessibleDescription = "spItemList, Sheet1, Row 0, Column 0";
            this.spItemList.AllowDrop = true;
            this.spItemList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spItemList.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11F);
            this.spItemList.Location = new System.Drawing.Point(70, 170);
            this.spItemList.Margin = new System.Windows.Forms.Padding(0, 20, 20, 10);
            this.spItemList.Name = "spItemList";
            this.spItemList.Size = new System.Drawing.Size(660, 390);
            this.spItemList.TabIndex = 25;
            this.spItemList.ActiveSheetChanging += new FarPoint.Win.Spread.ActiveSheetChangingEventHandler(this.spItemList_ActiveSheetChanging);
            this.spItemList.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.spItemList_CellClick);
            this.spItemList.DragDrop += new System.Windows.Forms.DragEventHandler(this.spItemList_DragDrop);
            this.spItemList.DragEnter += new System.Windows.Forms.DragEventHandler(this.spItemList_DragEnter);
            this.spItemList.DragOver += new System.Windows.Forms.DragEventHandler(this.spItemList_DragOver);
            // 
            // pnHorizontalLine
            // 
            this.pnHorizontalLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnHorizontalLine.BackColor = System.Drawing.Color.DarkGray;
            this.pnHorizontalLine.Location = new System.Drawing.Point(20, 110);
            this.pnHorizontalLine.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.pnHorizontalLine.Name = "pnHorizontalLine";
            this.pnHorizontalLine.Size = new System.Drawing.Size(710, 1);
            this.pnHorizontalLine.TabIndex = 3;
            // 
            // lblAnnotation
            // 
            this.lblAnnotation.AutoShrink = true;
            this.lblAnnotation.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAnnotation.Location = new System.Drawing.Point(20, 80);
            this.lblAnnotation.Margin = new System.Windows.Forms.Padding(20, 10, 20, 10);
            this.lblAnnotation.Name = "lblAnnotation";
            this.lblAnnotation.Size = new System.Drawing.Size(660, 30);
            this.lblAnnotation.TabIndex = 2;
            this.lblAnnotation.Text = "並び順を変更したい項目をマウスのドラッグ＆ドロップで移動してください。";
            // 
            // SpreadItemSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnScreen);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SpreadItemSetting";
            this.Size = new System.Drawing.Size(750, 620);
            this.pnScreen.ResumeLayout(false);
            this.pnFooter.ResumeLayout(false);
            this.pnHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spItemList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnScreen;
        private GrapeCity.Win.Buttons.GcLabel lblTitle;
        private GrapeCity.Win.Buttons.GcLabel lblAnnotation;
        private System.Windows.Forms.Panel pnHorizontalLine;
        internal FarPoint.Win.Spread.FpSpread spItemList;
        private System.Windows.Forms.Panel pnHeader;
        private System.Windows.Forms.Panel pnFooter;
        private ucCircleIcon picIcon;
        private ucButton btnSetting;
        private ucButton btnDelete;
        private ucButton btnCnacel;
        private ucButton btnDown;
        private ucButton btnUp;
        private ucComboBox cmbSaveSettingList;
        private ucButton btnBottom;
        private ucButton btnTop;
        private ucTextBox txtSaveSetName;
        private FarPoint.Win.Spread.SheetView spItemList_Sheet1;
    }
}
