/*
 * Wraps a GrapeCity GcComboBox in a user control that fills its list from a DataTable. Column 0 of
 * each row is the hidden value and column 1 is the default display text. The control adds a focus
 * and border frame, a mandatory check when focus leaves, an error label below the box, a help icon
 * and hover tooltips. Callers set properties and then call ShowControl, which applies the stored
 * settings, builds the list columns and items, sizes the columns, shows or hides the help icon and
 * restores any preset index or value. Some property setters only store a backing field that
 * ShowControl, Paint or the error code reads later. The focus handlers share the isFocused flag
 * with the Paint handler, and losing focus runs DataCheck, which resizes this control to add or
 * remove the error label.
 */
using GrapeCity.Win.Editors;
using System;
using GrapeCity.Win.Buttons;
using System.Drawing;
using System.Windows.Forms;
using Galvetix.Common;
using Galvetix.Common.Data;
using Galvetix.Common.Enums;
using System.Data;
using System.IO;

namespace Galvetix.Controls
{
    public class ucComboBox : UserControl
    {
        /// <summary>
        /// Focus handlers are wired here rather than in InitializeComponent. They toggle isFocused
        /// for the custom frame and trigger validation when focus leaves.
        /// </summary>
        public ucComboBox()
        {
            InitializeComponent();
            this.ddlSelectArea.GotFocus += ddlSelectArea_GetFocus;
            this.ddlSelectArea.LostFocus += ddlSelectArea_LostFocus;
        }

        #region イベント

        /// <summary>
        /// ヘルプアイコンの押下イベント
        /// </summary>
        public event System.EventHandler HelpIcon_Click;
        /// <summary>
        /// Raised after DataCheck has run, with this control as sender, so handlers can already
        /// read ErrorState.
        /// </summary>
        public event System.EventHandler UcComboBox_LostFocus;
        /// <summary>
        /// Unlike the other events, this one passes the inner combo box as sender, not this
        /// control.
        /// </summary>
        public event System.EventHandler UcComboBox_GetFocus;
        public event System.EventHandler UcComboBox_SelectIndexChanged;

        #endregion

        #region クラス内部変数

        /// <summary>
        /// The error label is in Controls only while a message is shown. Clearing the error removes
        /// it and replaces it with a fresh instance, so no font or size carries over to the next
        /// message.
        /// </summary>
        GcLabel errorMessage = new GcLabel();

        /// <summary>
        /// Replaced in ShowControl by the lookup for HelpId. picInfo_Click reads its display code
        /// and content.
        /// </summary>
        HelpDataModel _helpModel = new HelpDataModel();

        /// <summary>
        /// Whenever Mandatory is true, this background replaces BgColor, both in ShowControl and
        /// when an error is cleared.
        /// </summary>
        System.Drawing.Color mandatoryColor = System.Drawing.ColorTranslator.FromHtml("#E1E6F2");

        /// <summary>
        /// Background used only while a validation error is active.
        /// </summary>
        System.Drawing.Color errorColor = System.Drawing.ColorTranslator.FromHtml("#DA696B");

        /// <summary>
        /// Pen color for the one-pixel frame drawn while the inner box has focus.
        /// </summary>
        System.Drawing.Color secondaryColor = System.Drawing.ColorTranslator.FromHtml("#2A4982");

        /// <summary>
        /// Extra text passed to ToolTipSetting together with the mandatory flag when the hover
        /// tooltip is built.
        /// </summary>
        public string toolTipMessage = "";

        #endregion

        #region プロパティ


        /// <summary>
        /// Only stores the flag. The background changes at the next ShowControl, BgColor assignment
        /// or SetErrorState, and DataCheck reads it to reject an empty selection.
        /// </summary>
        public bool Mandatory
        {
            get { return this.mandatory; }
            set { this.mandatory = value; }
        }

        [System.ComponentModel.Category("ToolTip")]
        [System.ComponentModel.Description("ツールチップメッセージ")]
        public string ToolTipMessage
        {
            get { return this.toolTipMessage; }
            set { this.toolTipMessage = value; }
        }

        /// <summary>
        /// The setter also keeps the index in selectIndex, so ShowControl can reapply it once items
        /// exist, provided it is below the item count. The getter always reads the live index.
        /// </summary>
        public int SelectIndex
        {
            get { return this.ddlSelectArea.SelectedIndex; }
            set { selectIndex = value; this.ddlSelectArea.SelectedIndex = selectIndex; }
        }

        /// <summary>
        /// Matches against sub-item 0, the value column. The value is kept in selectValue so
        /// ShowControl reapplies it after loading. Null or empty input leaves the selection
        /// unchanged.
        /// </summary>
        public string SelectValue
        {
            get { return this.getSelectedValue(); }
            set { selectValue = value; this.setSelectedValue(this.selectValue); }
        }

        /// <summary>
        /// Matches against sub-item 1, the display column. ShowControl reapplies only selectIndex
        /// and selectValue, not this stored text.
        /// </summary>
        public string SelectText
        {
            get { return this.getSelectedText(); }
            set { selectText = value; this.setSelectedText(this.selectText); }
        }

        /// <summary>
        /// While mandatory is true, the new color is only stored and the box keeps mandatoryColor.
        /// </summary>
        public System.Drawing.Color BgColor
        {
            get { return bgColor; }
            set
            {
                bgColor = value;
                this.ddlSelectArea.BackColor = this.mandatory ? mandatoryColor : BgColor;
            }
        }

        /// <summary>
        /// Declared on this class, so through a ucComboBox reference it sets only the inner box's
        /// text color, not the base control's.
        /// </summary>
        public System.Drawing.Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                this.ddlSelectArea.ForeColor = foreColor;
            }
        }

        /// <summary>
        /// Defaults to DropDownList. ShowControl pushes the stored style to the box again.
        /// </summary>
        public System.Windows.Forms.ComboBoxStyle DDLStyle
        {
            get { return this.ddlStyle; }
            set
            {
                this.ddlStyle = value;
                this.ddlSelectArea.DropDownStyle = ddlStyle;
            }
        }

        /// <summary>
        /// Sets which sub-item index the box uses as its text. ShowControl does not reapply it.
        /// </summary>
        public int ShowColumn
        {
            get { return this.showColumn; }
            set
            {
                this.showColumn = value;
                this.ddlSelectArea.TextSubItemIndex = this.showColumn;
            }
        }

        /// <summary>
        /// The stored flag is inverted into Enabled. ShowControl reapplies it as its last step.
        /// </summary>
        public bool Disable
        {
            get { return this.disable; }
            set
            {
                this.disable = value;
                this.ddlSelectArea.Enabled = !this.disable;
            }
        }

        /// <summary>
        /// コントロールの境界線色
        /// </summary>
        public System.Drawing.Color BorderColor
        {
            // Only stored. Paint uses it when the box is unfocused and Border is true, so it shows
            // at the next repaint.
            get {
                return this.borderColor;
            }
            set {
                this.borderColor = value;
            }
        }

        /// <summary>
        /// コントロールの境界線が表示されているか
        /// </summary>
        public bool Border
        {
            get
            {
                return this.border;
            }
            set
            {
                this.border = value;
            }
        }

        /// <summary>
        /// エラーメッセージの表示非表示
        /// </summary>
        public bool ErrorMessageShow
        {
            // When false, SetErrorMessage does nothing, so an error is shown only by the
            // errorColor background.
            get
            {
                return this.errorMessageShow;
            }
            set
            {
                this.errorMessageShow = value;
            }
        }

        /// <summary>
        /// バリデーションチェック結果を返す読み取り専用プロパティ
        /// </summary>
        public bool ErrorState
        {
            // Written only by SetErrorState. It is true after a failed DataCheck or an error
            // SetMessage.
            get
            {
                return this.errorState;
            }
        }

        /// <summary>
        /// 一覧形式ヘッダ行の表示・非表示
        /// ※　表示時はTextSubItemIndex=-1(すべての列をコンボ本体に出力する)になるので注意すること
        /// </summary>
        public bool ListHeaderShow
        {
            // Besides toggling the header pane, this flag makes ShowControl measure and set each
            // column width.
            get {
                return this.listHeaderShow;
            }
            set {
                this.listHeaderShow = value;
                this.ddlSelectArea.ListHeaderPane.Visible = this.listHeaderShow;
            }
        }

        /// <summary>
        /// ドロップダウンから検索文字列と一致する先頭文字列を強調表示するかどうか
        /// </summary>
        public bool HighlightText
        {
            // Pushed to the box immediately, and reapplied by ShowControl.
            get
            {
                return this.highlightText;
            }
            set
            {
                this.highlightText = value;
                this.ddlSelectArea.HighlightText = this.highlightText;
            }
        }

        /// <summary>
        /// プレースホルダ表示・非表示属性
        /// </summary>
        [System.ComponentModel.Category("PlaceHolder")]
        public bool PlaceHolderShow
        {
            get
            {
                return this.placeHolderShow;
            }
            set
            {
                // The focus handlers switch the placeholder off while the box has focus and back
                // on when focus leaves.
                this.placeHolderShow = value;
                this.ddlSelectArea.PlaceHolder.Enable = this.placeHolderShow;
            }
        }
        /// <summary>
        /// プレースホルダ設定属性
        /// </summary>
        [System.ComponentModel.Category("PlaceHolder")]
        public string PlaceHolderText
        {
            get
            {
                return this.placeHolderText;
            }
            set
            {
                this.placeHolderText = value;
                this.ddlSelectArea.PlaceHolder.Text = PlaceHolderText;
            }
        }

        /// <summary>
        /// マウスホイールでの値変更可否
        /// </summary>
        public bool SpinOnWheel
        {
            get
            {
                return this.spinOnWheel;
            }
            set
            {
                this.spinOnWheel = value;
                // ShowControl does not reapply this, so the setter is the only place it takes
                // effect.
                this.ddlSelectArea.Spin.SpinOnWheel = this.spinOnWheel;
            }
        }


        /// <summary>
        /// [区切り文字設定属性
        /// </summary>
        [System.ComponentModel.Category("MultiColumn")]
        public string MultiColumnSeparator
        {
            // Inserted between column tokens when ShowControl builds TextFormat. Changing it later
            // has no effect until the next ShowControl.
            get
            {
                return this.multiColumnSeparator;
            }
            set
            {
                this.multiColumnSeparator = value;
            }
        }

        /// <summary>
        /// 多列表示指定
        /// </summary>
        [System.ComponentModel.Category("MultiColumn")]
        [System.ComponentModel.Description("表示領域に複数行表示したい列をインデックスで,区切りで設定してください。(例　0,1)")]
        public string MultiColumnDispIndex
        {
            // Comma-separated sub-item indexes. With "0,1" and separator ":", ShowControl produces
            // the TextFormat "[0]:[1]".
            get
            {
                return this.multiColumnDispIndex;
            }
            set
            {
                this.multiColumnDispIndex = value;
            }
        }

        /// <summary>
        /// エラーメッセージのフォントサイズ
        /// </summary>
        [System.ComponentModel.Description("tableLayoutPanelの上など、親コントロールのフォントサイズに依存してしまう場合に設定します。\n 0 が指定されているとデフォルトに従ってサイズ設定されます。")]
        public int ErrorMsgFontSize
        {
            // When 0, SetErrorMessage keeps the label's inherited font. Any other value replaces
            // the label font size.
            get
            {
                return this.errorMsgFontSize;
            }
            set
            {
                this.errorMsgFontSize = value;
            }
        }

        /// <summary>
        /// Enter,Shift+Enter(前コントロールへフォーカス
        /// </summary>
        [System.ComponentModel.Description("Enter(次へ),Shift + Enter(戻る)を設定します。")]
        public bool AllowNextBackShortCut
        {
            // The shortcuts are registered only when this setter runs. The field's initial true
            // value alone registers nothing.
            get { return this.allowNextBackShortCut; }
            set
            {
                this.allowNextBackShortCut = value;
                if (allowNextBackShortCut)
                {
                    // Enter maps to gcShortcut1's NextControl action and Shift+Enter to
                    // PreviousControl, both bound to the inner box.
                    this.gcShortcut1.SetShortcuts(this.ddlSelectArea, new ShortcutCollection(new Keys[] { Keys.Enter, Keys.Enter | Keys.Shift }, new object[] { this.gcShortcut1, this.gcShortcut1 }, new string[] { "NextControl", "PreviousControl" }));
                }
                else {
                    this.gcShortcut1.GetShortcuts(this.ddlSelectArea).Clear();
                }
            }
        }

        /// <summary>
        /// ヘルプID
        /// </summary>
        [System.ComponentModel.Description("ヘルプIDプロパティ")]
        public string HelpId
        {
            // Key passed to HelpData.GetTargetHelpData in ShowControl. It also goes to the help
            // tool as its argument in development mode.
            get { return this._helpId; }
            set { this._helpId = value; }
        }

            #endregion

            /// <summary>
            /// 表示処理
            /// </summary>
            /// <param name="dt"></param>
        public void ShowControl(DataTable dt)
        {

            // Built below into a TextFormat such as "[1]" from MultiColumnDispIndex.
            string dispString = "";

            try
            {

                // Appearance is applied before the empty-data checks, so a null or empty table
                // still gets styled. The early returns then skip help icon setup, selection
                // restore and Enabled.
                this.ddlSelectArea.BackColor = this.Mandatory ? mandatoryColor : BgColor;
                this.ddlSelectArea.DropDown.AutoWidth = true;
                // Overrides the designer value of 99.
                this.ddlSelectArea.MaxDropDownItems = 8;
                this.ddlSelectArea.ForeColor = ForeColor;
                this.ddlSelectArea.DropDownStyle = this.ddlStyle;
                this.ddlSelectArea.ListHeaderPane.Visible = this.listHeaderShow;

                // 表示値表示整理
                if (dt == null || dt.Rows.Count <= 0) { return; }
                if (dt.Columns.Count <= 0) { return; }

                #region 単列一覧の場合複製して2列に増やす
                // A single-column table gets a copy column named "Clone", so sub-items 0 and 1
                // both exist for the value and text lookups. The caller's DataTable itself gains
                // the column.
                if (dt.Columns.Count == 1)
                {
                    dt.Columns.Add("Clone");
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr[1] = dr[0];
                    }
                }
                #endregion

                // Default "1" gives "[1]". "0,1" gives "[0]", then ":", then "[1]".
                string[] realIndexArray = this.MultiColumnDispIndex.Split(',');
                foreach (var num in realIndexArray)
                {
                    dispString += "[" + num + "]";
                    // The separator is left out after any token equal to the last token, so none
                    // trails the string.
                    if (num != realIndexArray[realIndexArray.Length - 1])
                    {
                        dispString += MultiColumnSeparator;
                    }
                }

                this.ddlSelectArea.TextFormat = dispString;


                // AutoGenerateColumnsプロパティはデフォルトでtrueになっていて、DataSourceプロパティを設定したときに
                // データソースの内容に合わせてリストの表示がカスタマイズされてしまうのでfalseとする
                ddlSelectArea.AutoGenerateColumns = false;

                // コンボボックスにリストを追加します。
                ddlSelectArea.ListColumns.Clear();
                // List columns come from the DataTable column names, in the same order as the
                // sub-items built by getRowsList.
                ddlSelectArea.ListColumns.AddRange(getColumnsList(dt));
                // Hides the value column in the dropdown list while its data stays on each item.
                ddlSelectArea.ListColumns[0].Visible = false;

                // Items are appended, not replaced. ComboBoxClear empties them before a reload.
                foreach (DataRow dr in dt.Rows)
                {
                    ddlSelectArea.Items.Add(getRowsList(dr));
                }
                #region 列幅を調整する
                // 列幅を自動調整する(見出し行を表示する場合のみ)
                if (this.ListHeaderShow)
                {
                    // For each column, the width is the widest measured string among the header
                    // and all cells, rounded up, plus 10 px. For example, a widest string of 57.3
                    // px gives a width of 68.
                    for (int i = 0; i <= dt.Columns.Count - 1; i++)
                    {
                        using (System.Drawing.Graphics g = this.ddlSelectArea.CreateGraphics())
                        {
                            //見出しの文字サイズを計測
                            float ColumnWidth = g.MeasureString(dt.Columns[i].ColumnName, ddlSelectArea.Font).Width;
                            //コンボボックス中身の文字幅を計測
                            for (int j = 0; j <= dt.Rows.Count - 1; j++)
                            {
                                // NsConvert.toString turns the cell into text so that it can be
                                // measured the same way it is shown.
                                float Num = g.MeasureString(NsConvert.toString(dt.Rows[j][i]), ddlSelectArea.Font).Width;
                                //これまで以上のサイズならサイズ更新
                                if (ColumnWidth < Num)
                                {
                                    ColumnWidth = Num;
                                }
                            }
                            ddlSelectArea.ListColumns[i].Width = (int)Math.Ceiling(ColumnWidth) + 10;
                        }
                    }
                }
                else
                {
                    // Without a header, column widths are left to the box's default auto width.
                    ddlSelectArea.ListDefaultColumn.AutoWidth = true;
                }
                #endregion

                #region ヘルプ対象があるかどうか
                // The icon is shown when the help record has content, or always in development
                // mode, where the click opens the help management tool.
                _helpModel = HelpData.GetTargetHelpData(this.HelpId);
                if ((_helpModel != null && NsConvert.toString(_helpModel.内容) != "") || HelpData.isDevelop)
                {
                    // The visibility check keeps repeated ShowControl calls from widening the
                    // control more than once.
                    if (!this.picInfo.Visible)
                    {
                        this.picInfo.Visible = true;

                        this.Width += 30;
                        this.ddlSelectArea.Width -= 30;
                        // The icon is centered in the strip right of the box. With Width 120 and
                        // box width 119, after the change 150 and 89, the icon lands at x = 89 +
                        // (150 − 89 − 15) / 2 = 112 and y = (30 − 15) / 2 = 7.
                        this.picInfo.Location = new System.Drawing.Point(this.ddlSelectArea.Width + (this.Width - this.ddlSelectArea.Width - this.picInfo.Width) / 2, (this.Height - this.picInfo.Height) / 2);
                        this.picInfo.BackgroundImage = IconManager.Instance.GetIcon(IconKey.INFO);
                        this.picInfo.Cursor = Cursors.Hand;
                    }
                }
                else
                {
                    // Reverses the 30 px widening when help is no longer available.
                    if (this.picInfo.Visible)
                    {
                        this.picInfo.Visible = false;
                        this.ddlSelectArea.Width += 30;
                        this.Width -= 30;
                    }
                }

                #endregion

                /// 値がセットされた状態で開く場合「選択値」から連動する
                if (this.selectIndex != -1 && this.selectIndex < this.ddlSelectArea.Items.Count) { this.ddlSelectArea.SelectedIndex = this.selectIndex; }
                // Runs after the index restore, so a non-empty stored value overrides a preset
                // index.
                this.setSelectedValue(this.selectValue);

                // プレースホルダー
                if (this.PlaceHolderShow)
                {
                    // Only switches the placeholder on. A false PlaceHolderShow leaves the box's
                    // current placeholder state alone.
                    this.ddlSelectArea.PlaceHolder.Enable = this.PlaceHolderShow;
                    this.ddlSelectArea.PlaceHolder.Text = this.PlaceHolderText;
                }

                //リストを検索した時の強調表示
                this.ddlSelectArea.HighlightText = this.HighlightText;

                //基本設定が決まってから初期化
                this.ddlSelectArea.Enabled = !this.Disable;

                /// 戻る時以外の考慮が発生する可能性があり
                this.Show();
                
            }
            catch
            {
                throw;
            }
        }

        #region 列見出しがある時に必要となる処理
        /// <summary>
        /// One ListColumn per DataTable column, named after it, so index i here matches sub-item i
        /// of each row.
        /// </summary>
        private ListColumn[] getColumnsList(DataTable dt)
        {
            ListColumn[] list = new ListColumn[dt.Columns.Count];
            for (int iCol = 0; iCol <= dt.Columns.Count - 1; iCol++)
            {
                list[iCol] = new ListColumn($"{dt.Columns[iCol].ColumnName}");
            }
            return list;

        }
        /// <summary>
        /// コンボボックスの各行(データ部分)を作成することができます。
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private ListItem getRowsList(DataRow dr)
        {
            // Interpolation turns each cell into a string. Null and DBNull both become empty text.
            SubItem[] list = new SubItem[dr.ItemArray.Length];
            for (int i = 0; i <= dr.ItemArray.Length - 1; i++)
            {
                list[i] = new SubItem($"{dr.ItemArray[i]}");
            }

            return new ListItem(list);
        }

        #endregion

        #region get set処理(値系)
        /// <summary>
        /// 選択値を取得・指定
        /// 
        /// getT
        /// </summary>
        public string getSelectedValue()
        {
            // No selection returns "" rather than null, the same result as an item whose value is
            // empty.
            if (ddlSelectArea.SelectedIndex == -1)
            {
                return "";
            }
            // Sub-item 0 is the value column hidden in the list.
            return NsConvert.toString(ddlSelectArea.SelectedItem.SubItems[0].Value);
        }
        public string getSelectedText()
        {
            if (ddlSelectArea.SelectedIndex == -1)
            {
                return "";
            }
            // Sub-item 1 exists even for one-column sources, because ShowControl adds the "Clone"
            // column.
            return NsConvert.toString(ddlSelectArea.SelectedItem.SubItems[1].Value);
        }

        /// <summary>
        /// 選択値を取得・指定
        /// 
        /// setT
        /// </summary>
        /// <param name="value"></param>
        public void setSelectedValue(string value)
        {
            // Null or empty input returns early and keeps the current selection. It does not clear
            // it.
            if (NsConvert.toString(value) == "")
            {
                return;
            }
            // Exact text search on sub-item 0, starting before the first item.
            ddlSelectArea.SelectedIndex =
                ddlSelectArea.FindStringExact(value, -1, 0);

        }
        public void setSelectedText(string value)
        {
            if (NsConvert.toString(value) == "")
            {
                return;
            }
            // Same search as setSelectedValue, but on sub-item 1, the display column.
            ddlSelectArea.SelectedIndex =
                ddlSelectArea.FindStringExact(value, -1, 1);
        }
        #endregion


        #region チェック系

        /// <summary>
        /// チェック処理
        /// </summary>
        /// <returns></returns>
        public bool DataCheck()
        {
            // The error state is cleared first, so a label left from an earlier failure is removed
            // before re-checking. The method returns false only when Mandatory is set and nothing
            // is selected.
            bool valid = true;
            SetErrorState(false);
            // 必須チェック
            if (this.Mandatory && this.ddlSelectArea.SelectedIndex == -1)
            {
                SetMessage("入力は必須です。", true);
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// The box is anchored on all four sides, so resizing this control would stretch it. Its
        /// size is saved here and restored at the end.
        /// </summary>
        private void SetErrorState(bool state, string msg = "")
        {
            Size dropDownSize = this.ddlSelectArea.Size;

            if (state)
            {
                // Error path: sets ErrorState, paints the error background, then adds or updates
                // the label.
                errorState = true;
                this.ddlSelectArea.BackColor = errorColor;

                SetErrorMessage(msg);
            }
            else
            {
                errorState = false;
                this.ddlSelectArea.BackColor = mandatory ? mandatoryColor : BgColor;
                // A message with state false shows an informational label, used by SetMessage(msg,
                // false), while keeping the normal background.
                if (msg != "")
                {
                    SetErrorMessage(msg);
                }
                else
                {
                    // Keeps the help strip width. For example, control width 150 and box width 89
                    // give 61, so the shrunk control stays 150 wide but drops to the box height.
                    int helpWidth = this.picInfo.Visible ? this.Width - this.ddlSelectArea.Width : 0;

                    this.Size = new Size(this.ddlSelectArea.Width + helpWidth, this.ddlSelectArea.Height);

                    this.Controls.Remove(this.errorMessage);

                    // A fresh label means a font set by ErrorMsgFontSize or a measured size does
                    // not carry over to the next message.
                    this.errorMessage = new GcLabel();
                }
            }

            this.ddlSelectArea.Size = dropDownSize;
        }

        public void SetMessage(string message, bool error = true)
        {
            // For an error, this first clears any earlier label and then sets the error state. For
            // a non-error, it shows the text as a normal-colored message.
            SetErrorState(false, error ? "" : message);
            if (error)
            {
                SetErrorState(error, message);
            }
        }

        /// <summary>
        /// Places the label just under the box and sizes it to the measured text plus 5 px. The
        /// control grows only while its height equals the box height, so repeated messages do not
        /// add height twice.
        /// </summary>
        private void SetErrorMessage(string message)
        {

            if (this.ErrorMessageShow)
            {
                this.errorMessage.AutoSize = false;
                this.errorMessage.Location = new System.Drawing.Point(0, this.ddlSelectArea.Location.Y + this.ddlSelectArea.Height);
                this.errorMessage.ForeColor = System.Drawing.Color.Red;
                this.errorMessage.Text = message;
                using (Graphics g = this.errorMessage.CreateGraphics())
                {
                    if (this.ErrorMsgFontSize != 0)
                    {
                        // The font is replaced before measuring, so the size matches the font
                        // actually drawn.
                        this.errorMessage.Font = new Font(this.errorMessage.Font.FontFamily, this.ErrorMsgFontSize);
                    }
                    SizeF stringSize = g.MeasureString(this.errorMessage.Text, this.errorMessage.Font);
                    this.errorMessage.Size = new Size((int)Math.Ceiling(stringSize.Width + 5), (int)Math.Ceiling(stringSize.Height));
                }

                if (this.ddlSelectArea.Height == this.Height)
                {
                    // Width grows to the label's width only when the label is wider than the
                    // control.
                    this.Size = new System.Drawing.Size(this.Width <= this.errorMessage.Width ? this.errorMessage.Width : this.Width, this.Height + this.errorMessage.Height);
                }

                this.Controls.Add(this.errorMessage);
            }
        }
        #endregion


        #region ChangeFont(size)
        /// <summary>
        /// フォントのみ変更する
        /// テキストの太字制御のために追加。
        /// </summary>
        /// <param name="size"></param>
        public void ChangeFont(float size)
        {
            // Keeps the current family and style and changes only the size.
            this.ddlSelectArea.Font = new System.Drawing.Font(ddlSelectArea.Font.FontFamily, size, ddlSelectArea.Font.Style);
        }
        #endregion

        /// <summary>
        /// コントロール返却
        /// </summary>
        /// <returns></returns>
        public GcComboBox getInputArea()
        {
            // Direct changes to the returned box bypass this control's backing fields, which
            // ShowControl may reapply over them.
            return this.ddlSelectArea;
        }

        /// <summary>
        /// 生成されているコンボボックスの中身のみクリア
        /// </summary>
        public void ComboBoxClear()
        {
            // Leaves ListColumns and the stored selectIndex and selectValue in place, so a
            // following ShowControl re-selects the preset item.
            ddlSelectArea.DataSource = null;
            ddlSelectArea.Items.Clear();
        }

        #region ddlSelectArea_GotFocus, ddlSelectArea_LostFocus, ddlSelectArea_Paint
        /// <summary>
        /// The placeholder is hidden while the box has focus. Invalidate plus Update force an
        /// immediate repaint, so Paint draws the focus frame with the new isFocused value.
        /// </summary>
        private void ddlSelectArea_GetFocus(object sender, System.EventArgs e)
        {
            isFocused = true;

            if (placeHolderShow)
            {
                this.ddlSelectArea.PlaceHolder.Enable = !placeHolderShow;
            }

            this.ddlSelectArea.Invalidate();
            this.ddlSelectArea.Update();

            UcComboBox_GetFocus?.Invoke(sender, e);
        }

        /// <summary>
        /// Restores the placeholder and the plain border, then validates so a mandatory error
        /// appears as soon as the user leaves the box.
        /// </summary>
        private void ddlSelectArea_LostFocus(object sender, System.EventArgs e)
        {
            isFocused = false;

            if (placeHolderShow)
            {
                this.ddlSelectArea.PlaceHolder.Enable = placeHolderShow;
            }
            this.ddlSelectArea.Invalidate();
            this.ddlSelectArea.Update();

            DataCheck();

            UcComboBox_LostFocus?.Invoke(this,e);
        }

        /// <summary>
        /// The focus frame takes precedence over Border. Width − 1 and Height − 1 keep the
        /// one-pixel rectangle inside the client area.
        /// </summary>
        private void ddlSelectArea_Paint(object sender, PaintEventArgs e)
        {
            Control control = sender as Control;
            int Thickness = 1;
            if (isFocused)
            {
                using (Pen p = new Pen(this.secondaryColor, Thickness))
                {
                    e.Graphics.DrawRectangle(p, 0, 0, control.Width - 1, control.Height - 1);
                }
            }
            else if (this.Border)
            {
                using (Pen p = new Pen(this.BorderColor, Thickness))
                {
                    e.Graphics.DrawRectangle(p, 0, 0, control.Width - 1, control.Height - 1);
                }
            }
        }
        #endregion

        /// <summary>
        /// In development mode this launches the help management tool with HelpId and returns
        /// without raising HelpIcon_Click. Otherwise it dispatches on the display code: "1" shows a
        /// message, "2" opens the content as a URL, and "3" opens a file under the startup path.
        /// </summary>
        private void picInfo_Click(object sender, System.EventArgs e)
        {
            string filePath = "";

            if (HelpData.isDevelop)
            {
                string helpTool = Path.Combine(System.Windows.Forms.Application.StartupPath, @"HelpIconManager", @"HelpIconManager.exe");

                if (!File.Exists(helpTool))
                {
                    NsMessageBox.ShowCustomDialog(NsMessageBox.MainForm, "ヘルプアイコン管理ツールが存在しません。", "ヘルプアイコン管理ツールエラー", NsMessageBoxIcon.Stop);
                    return;
                }

                //ヘルプ管理ツール起動
                Galvetix.Common.Function.ExeLauncher.LaunchWaitForExit(helpTool, false, this.HelpId);
                return;
            }

            // A path is built only for code "3", where the content is a file path relative to the
            // startup folder.
            filePath = _helpModel.ヘルプ表示区分 == "3" ? System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, _helpModel.内容) : "";
            switch (_helpModel.ヘルプ表示区分)
            {
                case "1":
                    // メッセージ表示
                    ucHelpMessageDisplay messageDisplay = new ucHelpMessageDisplay();
                    messageDisplay.ucHelpMessageDisplay_Show((Form)this.TopLevelControl, _helpModel.件名, _helpModel.内容);
                    break;
                case "2":
                    // webブラウザ表示
                    Galvetix.Common.Function.NsFunctions.OpenBrowser(_helpModel.内容);
                    break;
                case "3":
                    // ファイル表示
                    switch (System.IO.Path.GetExtension(_helpModel.内容).ToLower())
                    {
                        case ".html":
                        case ".htm":
                            Galvetix.Common.Function.NsFunctions.OpenBrowser(filePath);
                            break;
                        case ".pdf":
                            Galvetix.Common.Function.NsFunctions.OpenPDF(filePath);
                            break;
                        default:
                            // OSデフォルトで表示
                            Galvetix.Common.Function.NsFunctions.OpenWithDefaultApp(filePath);
                            break;
                    }
                    break;
            }

            // Also raised for display codes outside "1" to "3", after nothing has been shown.
            HelpIcon_Click?.Invoke(this, e);
        }


        private void ddlSelectArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Relays the inner box's change with this control as sender.
            UcComboBox_SelectIndexChanged?.Invoke(this, e);
        }

        public void SetForcus()
        {
            this.ddlSelectArea.Focus();
        }

        public void SetSelectALL()
        {
            this.ddlSelectArea.SelectAll();
        }


        #region マウスホバーでのツールチップ表示

        /// <summary>
        /// ToolTipに表示する文言を設定する規格ごとのDTOを返す
        /// 格納されている値は、ループ中で処理などを寄せ付けたくない場合
        /// </summary>
        /// <returns></returns>
        private ToolTipDataModel SetToolTipDateModel()
        {
            // Only the mandatory flag varies. 特殊文字制限 is always false for this combo box.
            return new ToolTipDataModel
            {
                必須 = this.Mandatory,
                特殊文字制限 = false
            };
        }





        /// <summary>
        /// The tooltip is hidden and shown again so it moves to the cursor, offset by 10 px and
        /// kept for 10000 ms.
        /// </summary>
        private void ddlSelectArea_MouseHover(object sender, EventArgs e)
        {
            var pointScr = System.Windows.Forms.Cursor.Position;
            var pointCtl = ((Control)sender).PointToClient(pointScr); 　//対象コントロールの基準位置に合わせて座標を変更

            this.toolTip.Hide(sender as Control);
            this.toolTip.Show(ToolTipSetting.GetToolTipMessage(ToolTipSetting.ControlType.COMBO, SetToolTipDateModel(), ToolTipMessage), sender as Control, pointCtl.X + 10, pointCtl.Y + 10, 10000);
        }


        /// <summary>
        /// マウスがコントロールから外れた時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlSelectArea_MouseLeave(object sender, EventArgs e)
        {
            this.toolTip.Hide(sender as Control);
        }


        /// <summary>
        /// クリック時にツールチップを非表示に
        /// 選択表示があるコントロールでは必須
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlSelectArea_Click(object sender, EventArgs e)
        {
            // Hides the tooltip when clicked, so it does not cover the opening dropdown.
            this.toolTip.Hide(sender as Control);
        }

        #endregion

        #region クラス専用内部変数

        /// <summary>
        /// コンボ内イベントチェック
        /// </summary>
        public bool isFocused;
        /// <summary>
        /// 必須
        /// </summary>
        public bool mandatory;
        /// <summary>
        /// インデックス値保持変数
        /// </summary>
        private int selectIndex = -1;
        /// <summary>
        /// 選択値取得変数
        /// </summary>
        private string selectValue;
        /// <summary>
        /// 選択値取得変数
        /// </summary>
        private string selectText;
        /// <summary>
        /// 選択値取得変数
        /// </summary>
        private int showColumn;

        /// <summary>
        /// 使用不可
        /// </summary>
        private bool disable;
        /// <summary>
        /// エラーがあるかどうか
        /// </summary>
        public bool errorState;
        /// <summary>
        /// リストヘッダーの表示非表示
        /// </summary>
        public bool listHeaderShow;
        /// <summary>
        /// リストに使われている文字の強調表示の有無
        /// </summary>
        public bool highlightText;
        /// <summary>
        /// プレースホルダ表示変数
        /// </summary>
        public bool placeHolderShow;
        /// <summary>
        /// マウスホイールで値変更
        /// </summary>
        public bool spinOnWheel;

        /// <summary>
        /// 背景色
        /// </summary>
        private System.Drawing.Color bgColor = System.Drawing.Color.White;
        /// <summary>
        /// 前景色
        /// </summary>
        private System.Drawing.Color foreColor = System.Drawing.Color.Black;
        /// <summary>
        /// コンボスタイル(fixedをデフォルトにしておく)
        /// </summary>
        private System.Windows.Forms.ComboBoxStyle ddlStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        /// <summary>
        /// Frame color used by Paint when the box is not focused.
        /// </summary>
        private System.Drawing.Color borderColor = System.Drawing.Color.LightGray;
        /// <summary>
        /// ボーダーの有無(ビジー処理時は表示)
        /// </summary>
        private bool border = true;
        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        public bool errorMessageShow = true;
        /// <summary>
        /// プレースホルダ
        /// </summary>
        public string placeHolderText = "";

        public string multiColumnSeparator = ":";
        /// <summary>
        /// Default "1" shows only the display column in the box text.
        /// </summary>
        public string multiColumnDispIndex = "1";

        /// <summary>
        /// Shift + Enter, Enter key によるフォーカスの移動制御
        /// </summary>
        public bool allowNextBackShortCut = true;
        /// <summary>
        /// ヘルプID
        /// </summary>
        private string _helpId = "";

        /// <summary>
        /// エラーメッセージのフォントサイズ
        /// </summary>
        public int errorMsgFontSize;
        #endregion

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// Owns the combo box, tooltip and shortcut component, which Dispose releases through this
        /// container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Anchored to all four edges, so it follows this control's size. That is why SetErrorState
        /// saves and restores its size.
        /// </summary>
        private GrapeCity.Win.Editors.GcComboBox ddlSelectArea;
        private GrapeCity.Win.Editors.DropDownButton dropDownButton1;
        /// <summary>
        /// 15×15 and hidden until ShowControl finds help content.
        /// </summary>
        private System.Windows.Forms.PictureBox picInfo;
        private System.Windows.Forms.ToolTip toolTip;
        private GrapeCity.Win.Editors.GcShortcut gcShortcut1;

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

        /// <summary>
        /// Designer layout: a 119×30 box inside a 120×30 control. Click, Paint, hover, leave and
        /// selection handlers are wired here, and focus handlers in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ddlSelectArea = new GrapeCity.Win.Editors.GcComboBox(this.components);
            this.dropDownButton1 = new GrapeCity.Win.Editors.DropDownButton();
            this.picInfo = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gcShortcut1 = new GrapeCity.Win.Editors.GcShortcut(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ddlSelectArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // ddlSelectArea
            // 
            this.ddlSelectArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ddlSelectArea.ContentAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.ddlSelectArea.Font = new System.Drawing.Font("メイリオ", 12F);
            this.ddlSelectArea.ListGridLines.VerticalLines = new GrapeCity.Win.Editors.Line(GrapeCity.Win.Editors.LineStyle.None, System.Drawing.Color.Empty);
            this.ddlSelectArea.ListHeaderPane.Height = 31;
            this.ddlSelectArea.Location = new System.Drawing.Point(0, 0);
            this.ddlSelectArea.Margin = new System.Windows.Forms.Padding(0);
            this.ddlSelectArea.MaxDropDownItems = 99;
            this.ddlSelectArea.Name = "ddlSelectArea";
            this.ddlSelectArea.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.ddlSelectArea.PlaceHolder.FloatingStyle.Font = new System.Drawing.Font("メイリオ", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ddlSelectArea.PlaceHolder.NormalStyle.ContentAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.ddlSelectArea.PlaceHolder.Text = "";
            this.ddlSelectArea.SideButtons.AddRange(new GrapeCity.Win.Editors.SideButtonBase[] {
            this.dropDownButton1});
            this.ddlSelectArea.Size = new System.Drawing.Size(119, 30);
            this.ddlSelectArea.TabIndex = 0;
            this.ddlSelectArea.UseCompatibleDrawing = true;
            this.ddlSelectArea.SelectedIndexChanged += new System.EventHandler(this.ddlSelectArea_SelectedIndexChanged);
            this.ddlSelectArea.Click += new System.EventHandler(this.ddlSelectArea_Click);
            this.ddlSelectArea.Paint += new System.Windows.Forms.PaintEventHandler(this.ddlSelectArea_Paint);
            this.ddlSelectArea.MouseLeave += new System.EventHandler(this.ddlSelectArea_MouseLeave);
            this.ddlSelectArea.MouseHover += new System.EventHandler(this.ddlSelectArea_MouseHover);
            // 
            // dropDownButton1
            // 
            this.dropDownButton1.Name = "dropDownButton1";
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
            // ucComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ddlSelectArea);
            this.Controls.Add(this.picInfo);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucComboBox";
            this.Size = new System.Drawing.Size(120, 30);
            ((System.ComponentModel.ISupportInitialize)(this.ddlSelectArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
