namespace Galvetix.Controls
{
	partial class ucButton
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
			this.pnBack = new RoundedPanel();
			this.pbIcon = new System.Windows.Forms.PictureBox();
			this.lblTitle = new GrapeCity.Win.Buttons.GcLabel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pnBack.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// pnBack
			// 
			this.pnBack.BackColor = System.Drawing.Color.White;
			this.pnBack.BorderColor = System.Drawing.Color.LightGray;
			this.pnBack.Controls.Add(this.pbIcon);
			this.pnBack.Controls.Add(this.lblTitle);
			this.pnBack.CornerRadius = 3;
			this.pnBack.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnBack.Location = new System.Drawing.Point(0, 0);
			this.pnBack.Margin = new System.Windows.Forms.Padding(0);
			this.pnBack.Name = "pnBack";
			this.pnBack.Size = new System.Drawing.Size(80, 30);
			this.pnBack.TabIndex = 1;
			// 
			// pbIcon
			// 
			this.pbIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.pbIcon.Location = new System.Drawing.Point(3, 5);
			this.pbIcon.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.pbIcon.Name = "pbIcon";
			this.pbIcon.Size = new System.Drawing.Size(20, 20);
			this.pbIcon.TabIndex = 0;
			this.pbIcon.TabStop = false;
			this.pbIcon.Visible = false;
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTitle.AutoShrink = true;
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblTitle.Location = new System.Drawing.Point(26, 1);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(48, 28);
			this.lblTitle.TabIndex = 3;
			this.lblTitle.Text = "テキスト";
			this.lblTitle.TextHAlign = GrapeCity.Win.Common.TextHAlign.Center;
			this.lblTitle.TextVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
			// 
			// ucButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnBack);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "ucButton";
			this.Size = new System.Drawing.Size(80, 30);
			this.pnBack.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
			this.ResumeLayout(false);

		}

		private RoundedPanel pnBack;
		private System.Windows.Forms.PictureBox pbIcon;
		private GrapeCity.Win.Buttons.GcLabel lblTitle;
		private System.Windows.Forms.ToolTip toolTip;
	}
}
