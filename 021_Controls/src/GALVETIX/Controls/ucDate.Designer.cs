namespace Galvetix.Controls
{
    partial class ucDate
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            GrapeCity.Win.Editors.Fields.DateYearField dateYearField1 = new GrapeCity.Win.Editors.Fields.DateYearField();
            GrapeCity.Win.Editors.Fields.DateLiteralField dateLiteralField1 = new GrapeCity.Win.Editors.Fields.DateLiteralField();
            GrapeCity.Win.Editors.Fields.DateMonthField dateMonthField1 = new GrapeCity.Win.Editors.Fields.DateMonthField();
            GrapeCity.Win.Editors.Fields.DateLiteralField dateLiteralField2 = new GrapeCity.Win.Editors.Fields.DateLiteralField();
            GrapeCity.Win.Editors.Fields.DateDayField dateDayField1 = new GrapeCity.Win.Editors.Fields.DateDayField();
            this.datInputArea = new GrapeCity.Win.Editors.GcDate(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gcShortcut1 = new GrapeCity.Win.Editors.GcShortcut(this.components);
            this.chkYearDisplayChange = new GrapeCity.Win.Buttons.GcCheckBox();
            this.picInfo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.datInputArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // datInputArea
            // 
            this.datInputArea.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.datInputArea.ContentAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.datInputArea.DropDownCalendar.CalendarType = GrapeCity.Win.Editors.CalendarType.YearMonth;
            this.datInputArea.DropDownCalendar.HeaderHeight = 30;
            this.datInputArea.DropDownCalendar.LegendStyle = new GrapeCity.Win.Editors.Style(
                System.Drawing.Color.FromArgb(200, 212, 235),
                new GrapeCity.Win.Editors.Bevel(System.Drawing.SystemColors.Control, 0, 25, -25),
                System.Drawing.SystemColors.WindowFrame,
                System.Windows.Forms.BorderStyle.None,
                null,
                GrapeCity.Win.Editors.TextEffect.Flat,
                System.Drawing.SystemColors.WindowText,
                System.Drawing.ContentAlignment.MiddleLeft);
            this.datInputArea.DropDownCalendar.NavigatorOrientation = GrapeCity.Win.Editors.NavigatorOrientation.Top;
            this.datInputArea.DropDownCalendar.ShowTodayMark = false;
            this.datInputArea.DropDownCalendar.UseHeaderFormat = true;
            dateYearField1.PromptChar = ' ';
            dateLiteralField1.Text = "/";
            dateMonthField1.PromptChar = ' ';
            dateLiteralField2.Text = "/";
            dateDayField1.PromptChar = ' ';
            this.datInputArea.Fields.AddRange(new GrapeCity.Win.Editors.Fields.DateField[] {
            dateYearField1,
            dateLiteralField1,
            dateMonthField1,
            dateLiteralField2,
            dateDayField1});
            this.datInputArea.Font = new System.Drawing.Font("メイリオ", 12F);
            this.datInputArea.HighlightText = GrapeCity.Win.Editors.HighlightText.All;
            this.datInputArea.Location = new System.Drawing.Point(0, 0);
            this.datInputArea.Margin = new System.Windows.Forms.Padding(0);
            this.datInputArea.Name = "datInputArea";
            this.datInputArea.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.datInputArea.PlaceHolder.FloatingStyle.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.datInputArea.PlaceHolder.NormalStyle.ContentAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.datInputArea.PlaceHolder.Text = "";
            this.datInputArea.PromptChar = ' ';
            this.datInputArea.Size = new System.Drawing.Size(120, 30);
            this.datInputArea.Spin.SpinOnWheel = false;
            this.datInputArea.TabIndex = 0;
            this.datInputArea.Value = null;
            this.datInputArea.ValueChanged += new System.EventHandler(this.datInputArea_ValueChanged_1);
            this.datInputArea.Paint += new System.Windows.Forms.PaintEventHandler(this.datInputArea_Paint);
            this.datInputArea.MouseLeave += new System.EventHandler(this.datInputArea_MouseLeave);
            // 
            // chkYearDisplayChange
            // 
            this.chkYearDisplayChange.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.chkYearDisplayChange.BackColor = System.Drawing.Color.Transparent;
            this.chkYearDisplayChange.Font = new System.Drawing.Font("メイリオ", 9F);
            this.chkYearDisplayChange.Location = new System.Drawing.Point(65, 0);
            this.chkYearDisplayChange.Margin = new System.Windows.Forms.Padding(0);
            this.chkYearDisplayChange.MinimumSize = new System.Drawing.Size(55, 0);
            this.chkYearDisplayChange.Name = "chkYearDisplayChange";
            this.chkYearDisplayChange.Size = new System.Drawing.Size(55, 30);
            this.chkYearDisplayChange.TabIndex = 45;
            this.chkYearDisplayChange.TabStop = false;
            this.chkYearDisplayChange.Text = "和暦";
            this.chkYearDisplayChange.UseVisualStyleBackColor = false;
            this.chkYearDisplayChange.Visible = false;
            this.chkYearDisplayChange.CheckedChanged += new System.EventHandler(this.chkYearDisplayChange_CheckedChanged);
            this.chkYearDisplayChange.Click += new System.EventHandler(this.chkYearDisplayChange_Cliked);
            // 
            // picInfo
            // 
            this.picInfo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.picInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picInfo.Location = new System.Drawing.Point(0, 0);
            this.picInfo.Margin = new System.Windows.Forms.Padding(0);
            this.picInfo.Name = "picInfo";
            this.picInfo.Size = new System.Drawing.Size(15, 15);
            this.picInfo.TabIndex = 46;
            this.picInfo.TabStop = false;
            this.picInfo.Visible = false;
            this.picInfo.Click += new System.EventHandler(this.icnHelp_Click);
            // 
            // ucDate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.picInfo);
            this.Controls.Add(this.chkYearDisplayChange);
            this.Controls.Add(this.datInputArea);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucDate";
            this.Size = new System.Drawing.Size(120, 30);
            this.Load += new System.EventHandler(this.ucDate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.datInputArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private GrapeCity.Win.Editors.GcDate datInputArea;
        private System.Windows.Forms.ToolTip toolTip;
        private GrapeCity.Win.Editors.GcShortcut gcShortcut1;
        private GrapeCity.Win.Buttons.GcCheckBox chkYearDisplayChange;
        private System.Windows.Forms.PictureBox picInfo;
    }
}
