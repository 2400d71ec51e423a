/*
 * Lets the user pick, remove and reorder the columns shown in a FarPoint spread sheet, and applies
 * the result to that spread. ShowSpreadItemSetting must run first: it stores the spread, builds
 * dicOrder (column key to label) from the active sheet, fills the flow panel with one ucSpreadItem
 * per entry, and fills the combo with hidden items. Adding from the combo, the item's option
 * button and drag-and-drop each edit dicOrder and the panel together. Saving passes dicOrder and
 * each item's sort state to NsSpread helpers, then raises ucClose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ns.Spread;
namespace Galvetix.Controls.UI;

public class SpreadItemSetting_Old : UserControl {

    /// <summary>
    /// Raised by both Save and Cancel; only Cancel also closes the hosting form itself.
    /// </summary>
    public event EventHandler ucClose;
    /// <summary> 並び替えのため保管しているdictionary </summary>
    private Dictionary<int, string> dicOrder = new Dictionary<int, string>();
    /// <summary> 並び替え用スプレッド </summary>
    private FarPoint.Win.Spread.FpSpread temporarySpread;
    /// <summary> ドラッグ中のコントロールを保管しておく </summary>
    private ucSpreadItem dragItem;

    /// <summary> 各アイテムのX座標の間隔 </summary>
    private int location_X;
    /// <summary> 各アイテムのY座標の間隔 </summary>
    private int location_Y = 5;

    private IContainer components;
    private Panel pnSpreadItemSetting;
    private Panel pnButtonArea;
    private ucComboBox ddlItemList;
    private ucButton btnSave;
    private ucButton btnCancel;
    private ucButton btnClear;
    private GrapeCity.Win.Buttons.GcLabel lblTitle;
    private FlowLayoutPanel pnFlowItemList;

    #region[Private Methods]

    #region[Constructor]


    #endregion

    public SpreadItemSetting_Old() {
        InitializeComponent();

        ddlItemList.UcComboBox_SelectIndexChanged += this.ddlItemList_SelectedIndexChanged;

        lblTitle.Text = "表示項目設定";


    }


    /// <summary>
    /// 列並び替え画面の表示
    /// </summary>
    /// <param name="spread"></param>
    public void ShowSpreadItemSetting(ref FarPoint.Win.Spread.FpSpread spread) {
        //spreadの保存
        temporarySpread = spread;

        //dicOrderにシート情報の値を格納(今は生成時の値でチェック中)
        dicOrder = GetShowItemsIndex();

        //列情報をセットしなおす
        this.SetItemListScreen();

        //ddlItemのクリア
        ddlItemList.ComboBoxClear();

        //非表示アイテム情報を渡してドロップダウン表示＆urlのアイコン表示
        ddlItemList.ShowControl(Spread.NsSpread.getHideItems(temporarySpread));

        this.Show();
    }

    /// <summary>
    /// 列名表示画面の作成
    /// </summary>
    private void SetItemListScreen() {

        //Flowlayoutpanelの内容を消す
        pnFlowItemList.Controls.Clear();

        // Keys are real sheet column indices, so they can have gaps where excluded columns sit;
        // Tag keeps that key on the item.
        foreach (int j in dicOrder.Keys) {
            ucSpreadItem ucSpreadItem = new ucSpreadItem();
            ucSpreadItem.AllowDrop = true;
            ucSpreadItem.BackColor = SystemColors.Control;
            ucSpreadItem.Margin = new Padding(0, 2, 0, 2);
            ucSpreadItem.AllowDrop = false;
            ucSpreadItem.Tag = j;
            ucSpreadItem.ucKjnListItem_OptionClick += new EventHandler(ucItemOptionButton_Click);
            // Remembers the pressed item so pnFlowItemList_DragDrop knows which control to move.
            ucSpreadItem.ucKjnListItem_MouseDown += (object s, MouseEventArgs e) => {
                ucSpreadItem item = s as ucSpreadItem;
                if (item != null) {
                    dragItem = item;
                }
            };
            pnFlowItemList.Controls.Add(ucSpreadItem);
            // The label comes from dicOrder, so the panel order follows the dictionary's
            // enumeration order.
            ucSpreadItem.DragBarShow(Common.NsConvert.toString(dicOrder[j]), pnSpreadItemSetting, pnFlowItemList);
        }

    }

    /// <summary>
    /// displayOrderの並びを変える
    /// </summary>
    /// <param name="idx"></param>
    private Dictionary<int, string> GetOrderItemList(int idx) {
        // Shifts every key at or above idx down by one so the keys close up after a removal.
        // Example: keys {2,4,5} after removing 3, with idx 3, become {2,3,4}. The removed key is
        // already gone, so no shifted key can land on an existing one.
        return (from kv in dicOrder
                select (kv.Key >= idx ?
                new KeyValuePair<int, string>(kv.Key - 1, kv.Value) : kv))
            .ToDictionary(kv => kv.Key, kv => kv.Value);
    }

    /// <summary>
    /// 列の表示順データをdictionaryにして返す
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, string> GetShowItemsIndex() {

        //列順を変えたいFPの列数を取得
        Dictionary<int, string> tmpshowItems = new Dictionary<int, string>();
        FarPoint.Win.Spread.SheetView buffSheet = new FarPoint.Win.Spread.SheetView();
        buffSheet = this.temporarySpread.ActiveSheet;

        for (int i = 0; i <= buffSheet.Columns.Count - 1; i++) {
            // A column is listed only if it is not a checkbox column and its label does not start
            // with "@". Example: columns [checkbox, "Name", "@id", "Date"] give {1:"Name",
            // 3:"Date"}.
            if ((!(buffSheet.Columns[i].CellType is FarPoint.Win.Spread.CellType.CheckBoxCellType))
                && (buffSheet.Columns[i].Label.Substring(0, 1) != "@")) {
                tmpshowItems[i] = buffSheet.Columns[i].Label;
            }
        }

        return tmpshowItems;
    }

    /// <summary>
    /// 列を読み込むindexを返す
    /// </summary>
    /// <returns></returns>
    private int GetStartIndex() {
        // Uses the same filter as GetShowItemsIndex but stops at the first matching column;
        // returns 0 when none matches.
        FarPoint.Win.Spread.SheetView buffSheet = new FarPoint.Win.Spread.SheetView();
        int startIndex = 0;

        buffSheet = this.temporarySpread.ActiveSheet;

        for (int i = 0; i <= buffSheet.Columns.Count - 1; i++) {
            if ((!(buffSheet.Columns[i].CellType is FarPoint.Win.Spread.CellType.CheckBoxCellType))
                && (buffSheet.Columns[i].Label.Substring(0, 1) != "@")) {
                startIndex = i;
                break;
            }
        }

        return startIndex;
    }


    #endregion

    #region[Event]

    #region[setting]


    /// <summary>
    /// 保存ボタン押下
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnSave_Click(object sender, EventArgs e) {

        Dictionary<int, FarPoint.Win.Spread.Model.SortIndicator> sortStateList = new Dictionary<int, FarPoint.Win.Spread.Model.SortIndicator>();
        List<int> widthList = new List<int>();
        int j = 0;

        //spreadに反映させる
        Spread.NsSpread.setSpreadItemSetting(ref temporarySpread, dicOrder);

        //widthを取得する
        widthList = dicOrder.Keys.ToList();

        //現在の表示順からsortStateを取得する
        foreach (System.Windows.Forms.Control c in pnFlowItemList.Controls) {

            ucSpreadItem item = c as ucSpreadItem;

            if (item != null) {
                // Pairs the j-th item in the panel with the j-th key as enumerated from dicOrder.
                // Controls that are not ucSpreadItem are skipped without advancing j.
                sortStateList[widthList[j]] = item.ColumnSortState;
                j++;
            }
        }

        //spreadに反映させる
        Spread.NsSpread.setSpreadColumnSort(ref temporarySpread, sortStateList);

        this.ucClose?.Invoke(this, e);

        return;
    }
    /// <summary>
    /// 設定画面を閉じる
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e) {

        ucClose?.Invoke(this, e);
        // FindForm is null when the control is not hosted in a form, and then only the event is
        // raised.
        this.FindForm()?.Close();

    }

    /// <summary>
    /// 初期値に戻すボタン押下
    /// </summary>
    private void btnClear_Click(object sender, EventArgs e) {

        // Replaces dicOrder with the dictionary returned for the reset spread, then rebuilds the
        // panel and combo from it.
        this.dicOrder = NsSpread.setAllItemDisplay(ref this.temporarySpread);
        SetItemListScreen();

        //ddlItemのクリア
        ddlItemList.ComboBoxClear();
        ddlItemList.ShowControl(NsSpread.getHideItems(temporarySpread, dicOrder));
    }


    #endregion

    #region[ddl use]

    /// <summary>
    /// ddlの項目を選択
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ddlItemList_SelectedIndexChanged(object sender, EventArgs e) {

        ucSpreadItem tmpSelectSpreadItem = new ucSpreadItem();

        //表示値
        ucComboBox selectedItem = sender as ucComboBox;

        // SelectIndex -1, the designer's initial value, means no row is chosen, so nothing is
        // added.
        if (selectedItem == null || selectedItem.SelectIndex == -1 ) {
            return;
        }

        //dicorderに追加
        dicOrder[dicOrder.Count + NsSpread.startIndex] = Common.NsConvert.toString(selectedItem.SelectText);

        tmpSelectSpreadItem.LblTitle = selectedItem.SelectText;

        tmpSelectSpreadItem.AllowDrop = true;
        tmpSelectSpreadItem.BackColor = SystemColors.Control;
        tmpSelectSpreadItem.Margin = new Padding(0, 2, 0, 2);
        tmpSelectSpreadItem.AllowDrop = false;
        tmpSelectSpreadItem.ucKjnListItem_OptionClick += new EventHandler(ucItemOptionButton_Click);
        tmpSelectSpreadItem.ucKjnListItem_MouseDown += (object s, MouseEventArgs e) => {
            ucSpreadItem item = s as ucSpreadItem;
            if (item != null) {
                dragItem = item;
            }
        };
        pnFlowItemList.Controls.Add(tmpSelectSpreadItem);
        // Count has grown by one since the key was written, so Count - 1 + startIndex reads back
        // the same key. With Count 3 and startIndex 2, the item is written at key 5 and read at
        // 4 - 1 + 2 = 5.
        tmpSelectSpreadItem.DragBarShow(Common.NsConvert.toString(dicOrder[dicOrder.Count - 1 + NsSpread.startIndex]));
        // Scrolls so the item just appended at the bottom of the panel is visible.
        pnFlowItemList.ScrollControlIntoView(tmpSelectSpreadItem);

        //ddlItemのクリア
        ddlItemList.ComboBoxClear();

        //非表示アイテム情報を渡してドロップダウン表示
        ddlItemList.ShowControl(NsSpread.getHideItems(temporarySpread, dicOrder));
    }

    /// <summary>
    /// アイテムの×ボタン押下
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ucItemOptionButton_Click(object sender, EventArgs e) {

        //列並び替え項目から削除
        ucSpreadItem itemToRemove = sender as ucSpreadItem;

        // The key offset here comes from the sheet via GetStartIndex, unlike the add and drop
        // paths, which use NsSpread.startIndex.
        int startIndex = this.GetStartIndex();

        //sendr=null
        if (itemToRemove == null) {
            return;
        }

        //インデックスの有無を確認して削除
        if (dicOrder.ContainsKey(pnFlowItemList.Controls.GetChildIndex(itemToRemove) + startIndex)) {
            // The key is the item's panel position plus the offset. Example: the third item (index
            // 2) with offset 1 gives key 3. If that key is absent the method returns and the item
            // stays in the panel. The item is removed from the panel only after the re-keying
            // below, so GetChildIndex still returns its position.
            dicOrder.Remove(pnFlowItemList.Controls.GetChildIndex(itemToRemove) + startIndex);
        } else {
            return;
        }




        //dicOrderのindexを振りなおす
        dicOrder = GetOrderItemList((pnFlowItemList.Controls.GetChildIndex(itemToRemove)) + startIndex);

        //削除
        pnFlowItemList.Controls.Remove(itemToRemove);

        //ddlItemのクリア
        ddlItemList.ComboBoxClear();

        //非表示アイテム情報を渡してドロップダウン表示
        ddlItemList.ShowControl(NsSpread.getHideItems(temporarySpread, dicOrder));
    }
    #endregion

    #region[pnFlowItemList]
    private void pnFlowItemList_DragEnter(object sender, DragEventArgs e) {
        //Dragされた型がucSpreadItemか確認し、可否を設定する
        if (e.Data.GetDataPresent(typeof(ucSpreadItem))) {
            // Move is allowed only when the dragged data is a ucSpreadItem.
            e.Effect = DragDropEffects.Move;
        } else {
            e.Effect = DragDropEffects.None;
        }

    }

    private void pnFlowItemList_DragOver(object sender, DragEventArgs e) {
        if (e.Data.GetDataPresent(typeof(ucSpreadItem))) {
            e.Effect = DragDropEffects.Move;

            //doropしたときに入っている座標
            FlowLayoutPanel fp = (FlowLayoutPanel)sender;
            Point clientPoint = fp.PointToClient(new Point(e.X, e.Y));

            // 端から何ピクセルでスクロールを開始するか
            int edgeAmount = 20;
            // スクロール時のスピード
            int scrollSpeed = 10;
            // AutoScrollPosition reads back negative and is set positive, hence the sign flips.
            // Example: scrolled 50 px, the getter gives -50. In the top 20 px, -(-50 + 10) = 40
            // scrolls up 10. In the bottom zone (beyond 380 for a 400 px panel), -(-50 - 10) = 60
            // scrolls down 10.
            if (clientPoint.Y < edgeAmount) {
                // 上端。スクロールするポイントに入ったらSpeedずつスクロールさせる。
                fp.AutoScrollPosition = new Point(-fp.AutoScrollPosition.X, -(fp.AutoScrollPosition.Y + scrollSpeed));
            } else if (clientPoint.Y > fp.ClientSize.Height - edgeAmount) {
                // 下端。スクロールするポイントに入ったらSpeedずつスクロールさせる。
                fp.AutoScrollPosition = new Point(-fp.AutoScrollPosition.X, -(fp.AutoScrollPosition.Y - scrollSpeed));
            }
        } else {
            e.Effect = DragDropEffects.None;
        }
    }

    private void pnFlowItemList_DragDrop(object sender, DragEventArgs e) {

        //移動先のcontrolのIndex位置を取得する
        Point clientPoint = pnFlowItemList.PointToClient(new Point(e.X, e.Y));
        // The target is the first control whose bottom lies below the drop point, or the end if
        // none does. Example: bottoms 30, 60, 90 and drop Y 45 give index 1.
        int dropIndex = pnFlowItemList.Controls.Count;
        for (int i = 0; i < pnFlowItemList.Controls.Count; i++) {
            Control control = pnFlowItemList.Controls[i];
            //Controlと座標の比較
            if (clientPoint.Y < control.Bottom) {
                dropIndex = i;
                break;
            }
        }

        // InsertControlメソッドを呼んだあとに、コントロールがコントロールドパネル内に存在しないと
        // エラーが発生するのでSetChildIndexメソッドを使用する
        this.pnFlowItemList.Controls.Add(this.dragItem);
        this.pnFlowItemList.Controls.SetChildIndex(this.dragItem, dropIndex);
        // Cleared so each drag must start from a fresh mouse-down.
        this.dragItem = null;
        // The order is rebuilt from the panel, so original column indices are replaced by dense
        // keys. Example: startIndex 2 and three items give keys 2, 3, 4 in display order.
        this.dicOrder.Clear();

        //表示変更後のdicOrderの作成
        foreach (ucSpreadItem temp in this.pnFlowItemList.Controls) {
            this.dicOrder[this.dicOrder.Count + NsSpread.startIndex] = Common.NsConvert.toString(temp.LblTitle);
        }

        return;
    }

    #endregion



    #endregion

    #region[Designer]

    protected override void Dispose(bool disposing) {
        // Disposes the designer container only when it exists.
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a 620x600 layout with the title, combo, scrolling top-down list panel and button bar.
    /// Only the list panel accepts drops and is wired to the three drag handlers.
    /// </summary>
    private void InitializeComponent() {
        this.pnSpreadItemSetting = new Panel();
        this.pnFlowItemList = new FlowLayoutPanel();
        this.lblTitle = new GrapeCity.Win.Buttons.GcLabel();
        this.ddlItemList = new ucComboBox();
        this.pnButtonArea = new Panel();
        this.btnClear = new ucButton();
        this.btnCancel = new ucButton();
        this.btnSave = new ucButton();
        this.pnSpreadItemSetting.SuspendLayout();
        this.pnButtonArea.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnSpreadItemSetting
        // 
        this.pnSpreadItemSetting.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.pnSpreadItemSetting.BackColor = Color.Transparent;
        this.pnSpreadItemSetting.Controls.Add(this.pnFlowItemList);
        this.pnSpreadItemSetting.Controls.Add(this.lblTitle);
        this.pnSpreadItemSetting.Controls.Add(this.ddlItemList);
        this.pnSpreadItemSetting.Controls.Add(this.pnButtonArea);
        this.pnSpreadItemSetting.Location = new Point(0, 0);
        this.pnSpreadItemSetting.Margin = new Padding(0);
        this.pnSpreadItemSetting.Name = "pnSpreadItemSetting";
        this.pnSpreadItemSetting.Size = new Size(620, 600);
        this.pnSpreadItemSetting.TabIndex = 0;
        // 
        // pnFlowItemList
        // 
        this.pnFlowItemList.AllowDrop = true;
        this.pnFlowItemList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.pnFlowItemList.AutoScroll = true;
        this.pnFlowItemList.FlowDirection = FlowDirection.TopDown;
        this.pnFlowItemList.Location = new Point(20, 130);
        this.pnFlowItemList.Margin = new Padding(20, 10, 20, 20);
        this.pnFlowItemList.Name = "pnFlowItemList";
        this.pnFlowItemList.Size = new Size(580, 400);
        this.pnFlowItemList.TabIndex = 6;
        this.pnFlowItemList.WrapContents = false;
        this.pnFlowItemList.DragDrop += new DragEventHandler(this.pnFlowItemList_DragDrop);
        this.pnFlowItemList.DragEnter += new DragEventHandler(this.pnFlowItemList_DragEnter);
        this.pnFlowItemList.DragOver += new DragEventHandler(this.pnFlowItemList_DragOver);
        // 
        // lblTitle
        // 
        this.lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblTitle.AutoShrink = true;
        this.lblTitle.Font = new Font("メイリオ", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
        this.lblTitle.Location = new Point(20, 20);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new Size(580, 49);
        this.lblTitle.TabIndex = 5;
        this.lblTitle.Text = "タイトル";
        this.lblTitle.TextVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
        // 
        // ddlItemList
        // 
        this.ddlItemList.AllowNextBackShortCut = true;
        this.ddlItemList.BgColor = Color.White;
        this.ddlItemList.Border = true;
        this.ddlItemList.BorderColor = Color.LightGray;
        this.ddlItemList.DDLStyle = ComboBoxStyle.DropDownList;
        this.ddlItemList.Disable = false;
        this.ddlItemList.ErrorMessageShow = true;
        this.ddlItemList.ErrorMsgFontSize = 0;
        this.ddlItemList.HelpId = "";
        this.ddlItemList.HighlightText = false;
        this.ddlItemList.ListHeaderShow = false;
        this.ddlItemList.Location = new Point(20, 90);
        this.ddlItemList.Mandatory = false;
        this.ddlItemList.Margin = new Padding(0);
        this.ddlItemList.MultiColumnDispIndex = "1";
        this.ddlItemList.MultiColumnSeparator = ":";
        this.ddlItemList.Name = "ddlItemList";
        this.ddlItemList.PlaceHolderShow = true;
        this.ddlItemList.PlaceHolderText = "項目追加";
        this.ddlItemList.SelectIndex = -1;
        this.ddlItemList.SelectText = "";
        this.ddlItemList.SelectValue = "";
        this.ddlItemList.ShowColumn = 0;
        this.ddlItemList.Size = new Size(150, 30);
        this.ddlItemList.SpinOnWheel = false;
        this.ddlItemList.TabIndex = 4;
        this.ddlItemList.ToolTipMessage = "";
        this.ddlItemList.UcComboBox_SelectIndexChanged += new EventHandler(this.ddlItemList_SelectedIndexChanged);
        // 
        // pnButtonArea
        // 
        this.pnButtonArea.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.pnButtonArea.BackColor = SystemColors.Control;
        this.pnButtonArea.Controls.Add(this.btnClear);
        this.pnButtonArea.Controls.Add(this.btnCancel);
        this.pnButtonArea.Controls.Add(this.btnSave);
        this.pnButtonArea.Location = new Point(0, 550);
        this.pnButtonArea.Margin = new Padding(0);
        this.pnButtonArea.Name = "pnButtonArea";
        this.pnButtonArea.Size = new Size(620, 50);
        this.pnButtonArea.TabIndex = 2;
        // 
        // btnClear
        // 
        this.btnClear.ApplyStyle = ucButton.ButtonStyle.TextOnly;
        this.btnClear.AutoShrink = true;
        this.btnClear.BackColor = SystemColors.Control;
        this.btnClear.BackColorSet.Disable = Color.Empty;
        this.btnClear.BackColorSet.Hover = Color.Empty;
        this.btnClear.BackColorSet.Normal = Color.Transparent;
        this.btnClear.BackColorSet.Selected = Color.Empty;
        this.btnClear.BorderColorSet.Disable = Color.Empty;
        this.btnClear.BorderColorSet.Hover = Color.Empty;
        this.btnClear.BorderColorSet.Normal = Color.Transparent;
        this.btnClear.BorderColorSet.Selected = Color.Empty;
        this.btnClear.BtnBorder = false;
        this.btnClear.ContentMargin = new Padding(3, 0, 3, 0);
        this.btnClear.DebugDisable = true;
        this.btnClear.DialogResult = DialogResult.None;
        this.btnClear.EnableIcon = false;
        this.btnClear.EnableTitle = true;
        this.btnClear.IconColorSet.Disable = Color.Empty;
        this.btnClear.IconColorSet.Hover = Color.Empty;
        this.btnClear.IconColorSet.Normal = SystemColors.Control;
        this.btnClear.IconColorSet.Selected = Color.Empty;
        this.btnClear.IconKey = IconKey.NONE;
        this.btnClear.IconSize = new Size(20, 20);
        this.btnClear.IconTextSpace = 0;
        this.btnClear.Location = new Point(20, 10);
        this.btnClear.Margin = new Padding(20, 10, 0, 10);
        this.btnClear.Name = "btnClear";
        this.btnClear.Pushable = true;
        this.btnClear.Shortcut = Keys.None;
        this.btnClear.Size = new Size(120, 30);
        this.btnClear.TabIndex = 2;
        this.btnClear.Title = "初期値に戻す";
        this.btnClear.TitleColorSet.Disable = Color.Empty;
        this.btnClear.TitleColorSet.Hover = Color.FromArgb(115, 159, 238);
        this.btnClear.TitleColorSet.Normal = Color.FromArgb(65, 109, 191);
        this.btnClear.TitleColorSet.Selected = Color.Black;
        this.btnClear.TitleFont = new Font("メイリオ", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
        this.btnClear.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
        this.btnClear.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
        this.btnClear.ToolTipMessage = "";
        this.btnClear.Click += new EventHandler(this.btnClear_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.btnCancel.ApplyStyle = ucButton.ButtonStyle.Normal;
        this.btnCancel.AutoShrink = true;
        this.btnCancel.BackColor = SystemColors.Control;
        this.btnCancel.BackColorSet.Disable = SystemColors.ControlDark;
        this.btnCancel.BackColorSet.Hover = Color.FromArgb(240, 243, 250);
        this.btnCancel.BackColorSet.Normal = Color.White;
        this.btnCancel.BackColorSet.Selected = Color.FromArgb(200, 212, 235);
        this.btnCancel.BorderColorSet.Disable = SystemColors.ControlDark;
        this.btnCancel.BorderColorSet.Hover = Color.FromArgb(115, 159, 238);
        this.btnCancel.BorderColorSet.Normal = Color.LightGray;
        this.btnCancel.BorderColorSet.Selected = Color.FromArgb(115, 159, 238);
        this.btnCancel.BtnBorder = true;
        this.btnCancel.ContentMargin = new Padding(3, 0, 3, 0);
        this.btnCancel.DebugDisable = true;
        this.btnCancel.DialogResult = DialogResult.None;
        this.btnCancel.EnableIcon = false;
        this.btnCancel.EnableTitle = true;
        this.btnCancel.IconColorSet.Disable = Color.Gray;
        this.btnCancel.IconColorSet.Hover = Color.Empty;
        this.btnCancel.IconColorSet.Normal = Color.FromArgb(65, 109, 191);
        this.btnCancel.IconColorSet.Selected = Color.Empty;
        this.btnCancel.IconKey = IconKey.NONE;
        this.btnCancel.IconSize = new Size(20, 20);
        this.btnCancel.IconTextSpace = 0;
        this.btnCancel.Location = new Point(430, 10);
        this.btnCancel.Margin = new Padding(0, 10, 10, 10);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Pushable = true;
        this.btnCancel.Shortcut = Keys.None;
        this.btnCancel.Size = new Size(80, 30);
        this.btnCancel.TabIndex = 1;
        this.btnCancel.Title = "キャンセル";
        this.btnCancel.TitleColorSet.Disable = Color.Gray;
        this.btnCancel.TitleColorSet.Hover = Color.Empty;
        this.btnCancel.TitleColorSet.Normal = Color.Black;
        this.btnCancel.TitleColorSet.Selected = Color.Empty;
        this.btnCancel.TitleFont = new Font("メイリオ", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
        this.btnCancel.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
        this.btnCancel.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
        this.btnCancel.ToolTipMessage = "";
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        // 
        // btnSave
        // 
        this.btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.btnSave.ApplyStyle = ucButton.ButtonStyle.Blue;
        this.btnSave.AutoShrink = true;
        this.btnSave.BackColor = SystemColors.Control;
        this.btnSave.BackColorSet.Disable = Color.FromArgb(35, 37, 65);
        this.btnSave.BackColorSet.Hover = Color.FromArgb(54, 91, 160);
        this.btnSave.BackColorSet.Normal = Color.FromArgb(65, 109, 191);
        this.btnSave.BackColorSet.Selected = Color.FromArgb(42, 73, 130);
        this.btnSave.BorderColorSet.Disable = Color.Black;
        this.btnSave.BorderColorSet.Hover = Color.Black;
        this.btnSave.BorderColorSet.Normal = Color.FromArgb(65, 109, 191);
        this.btnSave.BorderColorSet.Selected = Color.FromArgb(200, 212, 235);
        this.btnSave.BtnBorder = true;
        this.btnSave.ContentMargin = new Padding(3, 0, 3, 0);
        this.btnSave.DebugDisable = true;
        this.btnSave.DialogResult = DialogResult.None;
        this.btnSave.EnableIcon = false;
        this.btnSave.EnableTitle = true;
        this.btnSave.IconColorSet.Disable = Color.Gray;
        this.btnSave.IconColorSet.Hover = Color.Empty;
        this.btnSave.IconColorSet.Normal = Color.White;
        this.btnSave.IconColorSet.Selected = Color.Empty;
        this.btnSave.IconKey = IconKey.NONE;
        this.btnSave.IconSize = new Size(20, 20);
        this.btnSave.IconTextSpace = 0;
        this.btnSave.Location = new Point(520, 10);
        this.btnSave.Margin = new Padding(0, 10, 20, 10);
        this.btnSave.Name = "btnSave";
        this.btnSave.Pushable = true;
        this.btnSave.Shortcut = Keys.None;
        this.btnSave.Size = new Size(80, 30);
        this.btnSave.TabIndex = 0;
        this.btnSave.Title = "設定する";
        this.btnSave.TitleColorSet.Disable = SystemColors.GrayText;
        this.btnSave.TitleColorSet.Hover = Color.Empty;
        this.btnSave.TitleColorSet.Normal = Color.White;
        this.btnSave.TitleColorSet.Selected = Color.Empty;
        this.btnSave.TitleFont = new Font("メイリオ", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
        this.btnSave.TitleHAlign = GrapeCity.Win.Common.TextHAlign.Center;
        this.btnSave.TitleVAlign = GrapeCity.Win.Common.TextVAlign.Middle;
        this.btnSave.ToolTipMessage = "";
        this.btnSave.Click += new EventHandler(this.btnSave_Click);
        // 
        // SpreadItemSetting
        // 
        this.AutoScaleDimensions = new SizeF(7F, 15F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.Controls.Add(this.pnSpreadItemSetting);
        this.Margin = new Padding(0);
        this.Name = "SpreadItemSetting";
        this.Size = new Size(620, 600);
        this.pnSpreadItemSetting.ResumeLayout(false);
        this.pnButtonArea.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion


}
