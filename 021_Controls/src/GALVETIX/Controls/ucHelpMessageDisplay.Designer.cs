namespace Galvetix.Controls
{
    partial class ucHelpMessageDisplay
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnScreen = new System.Windows.Forms.Panel();
            this.pnButtonArea = new System.Windows.Forms.TableLayoutPanel();
            this.btnOk = new Galvetix.Controls.ucButton();
            this.txtMessage = new Galvetix.Controls.ucTextBox();
            this.blTitle = new System.Windows.Forms.Label();
            this.horizontalLineSeparator1 = new Galvetix.Controls.HorizontalLineSeparator();
            this.pnScreen.SuspendLayout();
            this.pnButtonArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnScreen
            // 
            this.pnScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnScreen.Controls.Add(this.pnButtonArea);
            this.pnScreen.Controls.Add(this.txtMessage);
            this.pnScreen.Controls.Add(this.blTitle);
            this.pnScreen.Controls.Add(this.horizontalLineSeparator1);
            this.pnScreen.Location = new System.Drawing.Point(0, 0);
            this.pnScreen.Margin = new System.Windows.Forms.Padding(0);
            this.pnScreen.Name = "pnScreen";
            this.pnScreen.Size = new System.Drawing.Size(410, 500);
            this.pnScreen.TabIndex = 0;
            // 
            // pnButtonArea
            // 
            this.pnButtonArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnButtonArea.ColumnCount = 1;
            this.pnButtonArea.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnButtonArea.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.pnButtonArea.Controls.Add(this.btnOk, 0, 0);
            this.pnButtonArea.Location = new System.Drawing.Point(0, 450);
            this.pnButtonArea.Margin = new System.Windows.Forms.Padding(0);
            this.pnButtonArea.Name = "pnButtonArea";
            this.pnButtonArea.RowCount = 1;
            this.pnButtonArea.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnButtonArea.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.pnButtonArea.Size = new System.Drawing.Size(410, 50);
            this.pnButtonArea.TabIndex = 4;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOk.ApplyStyle = Galvetix.Controls.ucButton.ButtonStyle.Blue;
            this.btnOk.AutoShrink = true;
            this.btnOk.BackColorSet.Disable = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(37)))), ((int)(((byte)(65)))));
            this.btnOk.BackColorSet.Hover = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(91)))), ((int)(((byte)(160)))));
            this.btnOk.BackColorSet.Normal = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(109)))), ((int)(((byte)(191)))));
            this.btnOk.BackColorSet.Selected = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(73)))), ((int)(((byte)(130)))));
            this.btnOk.BorderColorSet.Disable = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(37)))), ((int)(((byte)(65)))));
            this.btnOk.BorderColorSet.Hover = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(159)))), ((int)(((byte)(238)))));
            this.btnOk.BorderColorSet.Normal = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(109)))), ((int)(((byte)(191)))));
            this.btnOk.BorderColorSet.Selected = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(212)))), ((int)(((byte)(235)))));
            this.btnOk.BtnBorder = true;
            this.btnOk.ContentMargin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnOk.DebugDisable = true;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOk.EnableIcon = false;
            this.btnOk.EnableTitle = true;
            this.btnOk.IconColorSet.Disable = System.Drawing.Color.Gray;
            this.btnOk.IconColorSet.Hover = System.Drawing.Color.Empty;
            this.btnOk.IconColorSet.Normal = System.Drawing.Color.White;
            this.btnOk.IconColorSet.Selected = System.Drawing.Color.Empty;
            this.btnOk.IconKey = Galvetix.Controls.IconKey.NONE;
            this.btnOk.IconSize = new System.Drawing.Size(20, 20);
            this.btnOk.IconTextSpace = 0;
            this.btnOk.Location = new System.Drawing.Point(165, 10);
            this.btnOk.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Pushable = true;
            this.btnOk.Shortcut = System.Windows.Forms.Keys.None;
            this.btnOk.Size = new System.Drawing.Size(80, 30);
            this.btnOk.TabIndex = 3;
            this.btnOk.Title = "OK";
            this.btnOk.TitleColorSet.Disable = System.Drawing.SystemColors.GrayText;
            this.btnOk.TitleColorSet.Hover = System.Drawing.Color.Empty;
            this.btnOk.TitleColorSet.Normal = System.Drawing.Color.White;
            this.btnOk.TitleColorSet.Selected = System.Drawing.Color.Empty;
            this.btnOk.TitleFont = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOk.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
            this.btnOk.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Center;
            this.btnOk.ToolTipMessage = "";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtMessage
            // 
            this.txtMessage.AllowDataCheck = true;
            this.txtMessage.AllowNextBackShortCut = false;
            this.txtMessage.AllowSpace = GrapeCity.Win.Editors.AllowSpace.Both;
            this.txtMessage.BgColor = System.Drawing.Color.White;
            this.txtMessage.Border = true;
            this.txtMessage.BorderColor = System.Drawing.Color.LightGray;
            this.txtMessage.Disable = false;
            this.txtMessage.ErrorMessageShow = true;
            this.txtMessage.ErrorMsgFontSize = 0;
            this.txtMessage.ExitOnLastChar = false;
            this.txtMessage.HelpId = "";
            this.txtMessage.HighlightText = false;
            this.txtMessage.InputText = "";
            this.txtMessage.InputTextFormat = "";
            this.txtMessage.LineSpace = 0;
            this.txtMessage.Location = new System.Drawing.Point(20, 86);
            this.txtMessage.Mandatory = false;
            this.txtMessage.Margin = new System.Windows.Forms.Padding(20, 10, 20, 10);
            this.txtMessage.MaxLength = 0;
            this.txtMessage.MaxLengthUnit = GrapeCity.Win.Editors.LengthUnit.Byte;
            this.txtMessage.MultiRow = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.PlaceHolderShow = false;
            this.txtMessage.PlaceHolderText = "";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtMessage.SelectionLength = 0;
            this.txtMessage.SelectionStart = 0;
            this.txtMessage.Size = new System.Drawing.Size(370, 354);
            this.txtMessage.TabIndex = 2;
            this.txtMessage.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.txtMessage.ToolTipMessage = "";
            // 
            // blTitle
            // 
            this.blTitle.Font = new System.Drawing.Font("メイリオ", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.blTitle.Location = new System.Drawing.Point(20, 30);
            this.blTitle.Margin = new System.Windows.Forms.Padding(20, 30, 20, 0);
            this.blTitle.Name = "blTitle";
            this.blTitle.Size = new System.Drawing.Size(370, 40);
            this.blTitle.TabIndex = 1;
            this.blTitle.Text = "件名";
            this.blTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // horizontalLineSeparator1
            // 
            this.horizontalLineSeparator1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.horizontalLineSeparator1.BackColor = System.Drawing.Color.Transparent;
            this.horizontalLineSeparator1.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(109)))), ((int)(((byte)(191)))));
            this.horizontalLineSeparator1.LineMargin = new System.Windows.Forms.Padding(2);
            this.horizontalLineSeparator1.LineThickness = 1;
            this.horizontalLineSeparator1.Location = new System.Drawing.Point(10, 70);
            this.horizontalLineSeparator1.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.horizontalLineSeparator1.Name = "horizontalLineSeparator1";
            this.horizontalLineSeparator1.Size = new System.Drawing.Size(390, 6);
            this.horizontalLineSeparator1.TabIndex = 0;
            // 
            // ucHelpMessageDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnScreen);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucHelpMessageDisplay";
            this.Size = new System.Drawing.Size(410, 500);
            this.pnScreen.ResumeLayout(false);
            this.pnButtonArea.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnScreen;
        private HorizontalLineSeparator horizontalLineSeparator1;
        private System.Windows.Forms.Label blTitle;
        private ucTextBox txtMessage;
        private ucButton btnOk;
        private System.Windows.Forms.TableLayoutPanel pnButtonArea;
    }
}
