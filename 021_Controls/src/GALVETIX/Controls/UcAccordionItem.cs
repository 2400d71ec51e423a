/*
 * A collapsible item that places a clickable header in row 0 and optional content in row 1 of a
 * two-row TableLayoutPanel. The constructor runs the designer setup, then Initialize switches both
 * rows to absolute heights and installs a gray placeholder header. Clicking the header calls
 * Toggle, which flips IsExpanded and shows or hides the content. It also resizes row 1 and the
 * item itself, and raises OnToggling and OnToggled around the change. Replacing Header or Content
 * swaps the control in its cell and re-reads the heights used for collapsing and expanding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galvetix.Controls
{
    /// <summary>
    /// アコーディオンItemコントローラー
    /// </summary>
    public class ucAccordionItem : UserControl
    {
        /// <summary>
        /// Row 0 holds the header and row 1 holds the content.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        UserControl _header, _content;
        /// <summary>
        /// Set when content is assigned, and measured again from PreferredSize on every expand.
        /// </summary>
        private int expandHeight;
        /// <summary>
        /// 折りたたみ時の高さ
        /// </summary>
        private int collapsedHeight = 40;
        /// <summary>
        /// アイテム切替前にトリガーされるイベント
        /// </summary>
        public event EventHandler OnToggling;

        /// <summary>
        /// アイテム切替後にトリガーされるイベント
        /// </summary>
        public event EventHandler OnToggled;

        /// <summary>
        /// ヘッダー
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        public UserControl Header
        {
            get { return _header; }
            set
            {
                // Unhooks the old header so it no longer toggles this item once it is replaced.
                if (_header != null)
                {
                    _header.Click -= Toggle;
                    tableLayoutPanel1.Controls.Remove(_header);
                }

                // A null value installs a blank header at the current collapsed height.
                _header = value ?? new UserControl { Height = collapsedHeight };

                _header.Click += Toggle;
                // The collapsed height follows the new header. For example, a header 32 pixels
                // high makes row 0 and the collapsed item 32 pixels high, and the item also takes
                // the header's width.
                collapsedHeight = _header.Height;
                Size = _header.Size;
                tableLayoutPanel1.RowStyles[0].Height = collapsedHeight;


                tableLayoutPanel1.Controls.Add(_header, 0, 0 /*column, row*/);
            }
        }

        /// <summary>
        /// 内容
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        public UserControl Content
        {
            get { return _content; }
            set
            {
                if (_content != null)
                {
                    tableLayoutPanel1.Controls.Remove(_content);
                }


                _content = value;
                if (_content != null)
                {
                    expandHeight = _content.Height;
                    _content.Location = new System.Drawing.Point(0, 0);
                    tableLayoutPanel1.Controls.Add(_content, 0 /*column*/, 1 /*row*/);
                    // New content starts with row 1 at zero height; IsExpanded is left unchanged.
                    tableLayoutPanel1.RowStyles[1].Height = 0;
                }
            }
        }

        /// <summary>
        /// 展開しているか状態
        /// </summary>
        public bool IsExpanded { get; private set; }

        /// <summary>
        /// クリックによる展開を無効にするか
        /// </summary>
        public bool DisableToggleOnClick { get; set; }

        /// <summary>
        /// 構築子
        /// </summary>
        public ucAccordionItem()
        {
            InitializeComponent();
            Initialize();
        }
        private void Initialize()
        {
            Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            _header = new UserControl() { BackColor = System.Drawing.Color.Gray, Height = collapsedHeight };
            _header.Click += Toggle;
            tableLayoutPanel1.Controls.Add(_header, 0 /*column*/, 0 /*row*/);

            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.None;
            tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles[0] = new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, collapsedHeight);
            tableLayoutPanel1.RowStyles[1] = new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0);
        }
        /// <summary>
        /// 展開
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Toggle(object sender, EventArgs e)
        {
            // With no content, or with DisableToggleOnClick set, nothing changes.
            if (Content == null)
                return;
            if (DisableToggleOnClick)
                return;
            // The state flips before OnToggling is raised, so handlers already see the new
            // IsExpanded value.
            IsExpanded = !IsExpanded;
            if (OnToggling != null)
                OnToggling(this, EventArgs.Empty);

            SuspendLayout();

            int headerWidth = Header.Width;
            int contentHeight = Content.Width;
            // The panel width is the wider of the header and the content. For example, widths of
            // 200 and 260 give 260.
            int width = Math.Max(headerWidth, contentHeight);
            tableLayoutPanel1.Width = width;

            if (IsExpanded)
            {
                // For example, with a collapsed height of 40 and a content preferred height of
                // 120, the item grows to 160.
                expandHeight = Content.PreferredSize.Height;

                Content.Visible = true;
                tableLayoutPanel1.RowStyles[1].Height = expandHeight;
                Height = collapsedHeight + expandHeight;

            }
            else
            {
                Content.Visible = false;
                tableLayoutPanel1.RowStyles[1].Height = 0;
                Height = collapsedHeight;
            }

            ResumeLayout();

            if (OnToggled != null)
                OnToggled(this, EventArgs.Empty);
        }


        /// <summary>
        /// ユーザーコントロールの有効化を制御
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Keeps the header's enabled state in step with the item, so a disabled item's header
            // stops receiving clicks.
            Header.Enabled = Enabled;
        }

        /// <summary>
        /// オブジェクトを破棄する
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is only used by the designer code; the panel and header are disposed as
            // child controls by the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(150, 150);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ucAccordionItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucAccordionItem";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
