namespace Galvetix.Controls
{
    partial class ucNumber
    {
        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtNumber = new GrapeCity.Win.Editors.GcNumber(this.components);
            this.ddlButton = new GrapeCity.Win.Editors.DropDownButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gcShortcut1 = new GrapeCity.Win.Editors.GcShortcut(this.components);
            this.picInfo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // txtNumber
            // 
            this.txtNumber.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtNumber.ContentAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.txtNumber.Font = new System.Drawing.Font("メイリオ", 12F);
            this.txtNumber.Location = new System.Drawing.Point(0, 0);
            this.txtNumber.Margin = new System.Windows.Forms.Padding(0);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.txtNumber.PlaceHolder.FloatingStyle.Font = new System.Drawing.Font("メイリオ", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtNumber.PlaceHolder.NormalStyle.ContentAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.txtNumber.SideButtons.AddRange(new GrapeCity.Win.Editors.SideButtonBase[] { this.ddlButton });
            this.txtNumber.Size = new System.Drawing.Size(120, 30);
            this.txtNumber.Spin.SpinOnWheel = false;
            this.txtNumber.TabIndex = 0;
            this.txtNumber.Value = null;
            this.txtNumber.ValueChanged += new System.EventHandler(this.txtNumber_ValueChanged);
            this.txtNumber.MouseLeave += new System.EventHandler(this.txtNumber_MouseLeave);
            // 
            // ddlButton (the calculator drop-down, hidden until Calculator shows it)
            // 
            this.ddlButton.Name = "ddlButton";
            this.ddlButton.Visible = GrapeCity.Win.Editors.ButtonVisibility.NotShown;
            // 
            // picInfo
            // 
            this.picInfo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.picInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picInfo.Location = new System.Drawing.Point(0, 0);
            this.picInfo.Margin = new System.Windows.Forms.Padding(0);
            this.picInfo.Name = "picInfo";
            this.picInfo.Size = new System.Drawing.Size(15, 15);
            this.picInfo.TabIndex = 1;
            this.picInfo.TabStop = false;
            this.picInfo.Visible = false;
            this.picInfo.Click += new System.EventHandler(this.picInfo_Click);
            // 
            // ucNumber
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.picInfo);
            this.Controls.Add(this.txtNumber);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucNumber";
            this.Size = new System.Drawing.Size(120, 30);
            this.Load += new System.EventHandler(this.ucNumber_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
