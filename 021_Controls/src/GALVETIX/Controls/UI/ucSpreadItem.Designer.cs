using System.Drawing;
using System.Windows.Forms;

namespace Galvetix.Controls.UI
{
    partial class ucSpreadItem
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
            GrapeCity.Win.Editors.ListItem listItem1 = new GrapeCity.Win.Editors.ListItem();
            GrapeCity.Win.Editors.SubItem subItem1 = new GrapeCity.Win.Editors.SubItem();
            GrapeCity.Win.Editors.ListItem listItem2 = new GrapeCity.Win.Editors.ListItem();
            GrapeCity.Win.Editors.SubItem subItem2 = new GrapeCity.Win.Editors.SubItem();
            this.ddlSort = new GrapeCity.Win.Editors.GcComboBox(this.components);
            this.dropDownButton1 = new GrapeCity.Win.Editors.DropDownButton();
            this.picOption = new System.Windows.Forms.PictureBox();
            this.lblTitle = new GrapeCity.Win.Buttons.GcLabel();
            this.picDrag = new System.Windows.Forms.PictureBox();
            this.gcShortcut1 = new GrapeCity.Win.Editors.GcShortcut(this.components);
            this.pnScreen = new RoundedPanel();
            ((System.ComponentModel.ISupportInitialize)(this.ddlSort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDrag)).BeginInit();
            this.pnScreen.SuspendLayout();
            this.SuspendLayout();
            // 
            // ddlSort
            // 
            subItem1.Value = "昇順";
            listItem1.SubItems.AddRange(new GrapeCity.Win.Editors.SubItem[] { subItem1 });
            subItem2.Value = "降順";
            listItem2.SubItems.AddRange(new GrapeCity.Win.Editors.SubItem[] { subItem2 });
            this.ddlSort.Items.AddRange(new GrapeCity.Win.Editors.ListItem[] { listItem1, listItem2 });
            this.ddlSort.ListHeaderPane.Height = 22;
            this.ddlSort.Location = new System.Drawing.Point(459, 10);
            this.ddlSort.Margin = new System.Windows.Forms.Padding(0);
            this.ddlSort.Name = "ddlSort";
            this.ddlSort.Padding = new System.Windows.Forms.Padding(0);
            this.gcShortcut1.SetShortcuts(this.ddlSort, new GrapeCity.Win.Editors.ShortcutCollection(new System.Windows.Forms.Keys[] {
                System.Windows.Forms.Keys.F2,
                System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Enter}, new object[] {
                this.ddlSort,
                this.ddlSort}, new string[] {
                "ShortcutClear",
                "ApplyRecommendedValue"}));
            this.ddlSort.SideButtons.AddRange(new GrapeCity.Win.Editors.SideButtonBase[] { this.dropDownButton1 });
            this.ddlSort.Size = new System.Drawing.Size(60, 20);
            this.ddlSort.Spin.AllowSpin = false;
            this.ddlSort.TabIndex = 6;
            this.ddlSort.SelectedIndexChanged += new System.EventHandler(this.ddlSort_SelectedIndexChanged);
            // 
            // dropDownButton1
            // 
            this.dropDownButton1.Name = "dropDownButton1";
            // 
            // picOption
            // 
            this.picOption.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picOption.Location = new System.Drawing.Point(525, 10);
            this.picOption.Margin = new System.Windows.Forms.Padding(0);
            this.picOption.Name = "picOption";
            this.picOption.Size = new System.Drawing.Size(20, 20);
            this.picOption.TabIndex = 5;
            this.picOption.TabStop = false;
            this.picOption.Click += new System.EventHandler(this.picOption_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Yu Gothic UI", 11F);
            this.lblTitle.Location = new System.Drawing.Point(38, 5);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(416, 30);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "タイトル";
            this.lblTitle.TextVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
            this.lblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DraggableControl_MouseDown);
            // 
            // picDrag
            // 
            this.picDrag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.picDrag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picDrag.Location = new System.Drawing.Point(8, 5);
            this.picDrag.Margin = new System.Windows.Forms.Padding(0);
            this.picDrag.Name = "picDrag";
            this.picDrag.Size = new System.Drawing.Size(30, 30);
            this.picDrag.TabIndex = 3;
            this.picDrag.TabStop = false;
            this.picDrag.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DraggableControl_MouseDown);
            // 
            // pnScreen
            // 
            this.pnScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnScreen.BorderColor = System.Drawing.Color.LightGray;
            this.pnScreen.Controls.Add(this.ddlSort);
            this.pnScreen.Controls.Add(this.picOption);
            this.pnScreen.Controls.Add(this.picDrag);
            this.pnScreen.Controls.Add(this.lblTitle);
            this.pnScreen.CornerRadius = 3;
            this.pnScreen.Location = new System.Drawing.Point(0, 0);
            this.pnScreen.Margin = new System.Windows.Forms.Padding(0);
            this.pnScreen.Name = "pnScreen";
            this.pnScreen.Size = new System.Drawing.Size(560, 40);
            this.pnScreen.TabIndex = 1;
            // 
            // ucSpreadItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnScreen);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucSpreadItem";
            this.Size = new System.Drawing.Size(560, 40);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DraggableControl_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.ddlSort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDrag)).EndInit();
            this.pnScreen.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox picOption;
        private GrapeCity.Win.Buttons.GcLabel lblTitle;
        private System.Windows.Forms.PictureBox picDrag;
        private GrapeCity.Win.Editors.GcComboBox ddlSort;
        private GrapeCity.Win.Editors.GcShortcut gcShortcut1;
        private GrapeCity.Win.Editors.DropDownButton dropDownButton1;
        private RoundedPanel pnScreen;
    }
}
