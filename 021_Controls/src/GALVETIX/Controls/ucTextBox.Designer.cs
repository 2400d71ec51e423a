namespace Galvetix.Controls
{
    partial class ucTextBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtInputArea = new GrapeCity.Win.Editors.GcTextBox(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gcShortcut1 = new GrapeCity.Win.Editors.GcShortcut(this.components);
            this.picInfo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // txtInputArea
            // 
            this.txtInputArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInputArea.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtInputArea.ContentAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInputArea.Font = new System.Drawing.Font("メイリオ", 12F);
            this.txtInputArea.Location = new System.Drawing.Point(0, 0);
            this.txtInputArea.Margin = new System.Windows.Forms.Padding(0);
            this.txtInputArea.Name = "txtInputArea";
            this.txtInputArea.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.txtInputArea.PlaceHolder.FloatingStyle.Font = new System.Drawing.Font("メイリオ", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtInputArea.PlaceHolder.NormalStyle.ContentAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInputArea.Size = new System.Drawing.Size(119, 30);
            this.txtInputArea.TabIndex = 0;
            this.txtInputArea.TextChanged += new System.EventHandler(this.txtInputArea_TextChanged);
            this.txtInputArea.Paint += new System.Windows.Forms.PaintEventHandler(this.txtInputArea_Paint);
            this.txtInputArea.MouseLeave += new System.EventHandler(this.txtInputArea_MouseLeave);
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
            // ucTextBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.txtInputArea);
            this.Controls.Add(this.picInfo);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucTextBox";
            this.Size = new System.Drawing.Size(120, 30);
            this.Load += new System.EventHandler(this.ucTextBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtInputArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
            this.ResumeLayout(false);
        }

        private GrapeCity.Win.Editors.GcTextBox txtInputArea;
        private System.Windows.Forms.ToolTip toolTip;
        private GrapeCity.Win.Editors.GcShortcut gcShortcut1;
        private System.Windows.Forms.PictureBox picInfo;
    }
}
