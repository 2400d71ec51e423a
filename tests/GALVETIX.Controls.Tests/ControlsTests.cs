using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Galvetix.Common.Enums;
using Galvetix.Common.Interface;
using Galvetix.Common.Interface.Model;
using Galvetix.Common.User;
using Galvetix.Controls;
using Galvetix.Controls.Components.ContextMenu;
using Galvetix.Controls.UI;
using GrapeCity.Win.Buttons;
using GrapeCity.Win.Editors;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALVETIX.Controls.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void Fields_AcceptAndRejectInputByTheirRules()
        {
            var text = new ucTextBox { Mandatory = true };
            Assert.False(text.DataCheck());
            Assert.True(text.ErrorState);
            text.InputText = "abc";
            Assert.True(text.DataCheck());
            Assert.False(text.ErrorState);

            var number = new ucNumber { Mandatory = true };
            Assert.False(number.DataCheck());
            number.InputValue = 12.5m;
            Assert.True(number.DataCheck());

            var date = new ucDate();
            date.ValueYmd = "20240315";
            Assert.Equal("20240315", date.ValueYmd);
            date.ValueYmd = "20240231";   // no such day: the date stays
            Assert.Equal("20240315", date.ValueYmd);
            date.ValueYmd = "2024";       // wrong length clears it
            Assert.Equal("", date.ValueYmd);
        }

        [Fact]
        public void ComboBox_SelectsTheValueSetBeforeItsListIsLoaded()
        {
            var list = new DataTable();
            list.Columns.Add("Code");
            list.Columns.Add("Name");
            list.Rows.Add("1", "One");
            list.Rows.Add("2", "Two");
            var combo = new ucComboBox { SelectValue = "2" };
            combo.ShowControl(list);
            Assert.Equal("Two", combo.SelectText);
        }

        [Fact]
        public void MessageBox_ReturnsTheButtonPressed()
        {
            // A box without an owner comes up alone: no blind window beside it.
            var open = Application.OpenForms.Cast<Form>().Count(f => f.Visible);
            var most = open;
            using (var watch = new Timer { Interval = 10 })
            {
                watch.Tick += (s, e) => most = Math.Max(most, Application.OpenForms.Cast<Form>().Count(f => f.Visible));
                watch.Start();
                Assert.Equal((int)NsDialogResult.OK, ShowAndPress(NsMessageButtons.OKCancel, "OK"));
            }
            Assert.Equal(open + 1, most);
            Assert.Equal((int)NsDialogResult.Cancel, ShowAndPress(NsMessageButtons.OKCancel, "キャンセル"));
            Assert.Equal((int)NsDialogResult.No, ShowAndPress(NsMessageButtons.YesNo, "いいえ"));
        }

        [Fact]
        public void QuestionAndSelect_OfferNoAndYes()
        {
            using (Press("はい")) Assert.Equal((int)NsDialogResult.Yes, NsMessageBox.Question(null, "message"));
            using (Press("はい")) Assert.Equal((int)NsDialogResult.Yes, NsMessageBox.Select(null, out _, new List<string> { "one", "two" }));
            using (Press()) Assert.Equal((int)NsDialogResult.Cancel, NsMessageBox.Select(null, out _, new List<string> { "one" }));   // closed, not chosen
        }

        [Fact]
        public void AccordionItem_HeaderClickTogglesUnlessTogglingIsDisabled()
        {
            var item = new ucAccordionItem { Content = new UserControl { Height = 120 } };
            item.Toggle(item.Header, EventArgs.Empty);
            Assert.True(item.IsExpanded);
            item.Toggle(item.Header, EventArgs.Empty);
            item.DisableToggleOnClick = true;
            item.Toggle(item.Header, EventArgs.Empty);
            Assert.False(item.IsExpanded);
        }

        private static int ShowAndPress(NsMessageButtons buttons, string title)
        {
            using (Press(title)) return NsMessageBox.ShowDialog("message", "caption", NsMessageBoxIcon.Question, buttons);
        }

        /// <summary>Presses the buttons by title as the dialogs come up; a dialog without the next one is closed after 3 s.</summary>
        private static Timer Press(params string[] titles)
        {
            var queue = new Queue<string>(titles);
            var timer = new Timer { Interval = 100 };
            int waited = 0;
            timer.Tick += (s, e) =>
            {
                var dialogs = Application.OpenForms.OfType<RoundedForm>().Where(f => f.Visible).ToList();
                var button = dialogs.SelectMany(All).OfType<ucButton>().FirstOrDefault(b => b.Visible && queue.Count > 0 && b.Title == queue.Peek());
                if (button != null) { queue.Dequeue(); waited = 0; button.PerformClick(); }
                else if (dialogs.Count > 0 && ++waited == 30) dialogs.ForEach(f => f.Close());
            };
            timer.Start();
            return timer;
        }

        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        private static FpSpread Grid()
        {
            var grid = new FpSpread { Name = "spList" };
            var sheet = grid.ActiveSheet;
            sheet.ColumnCount = 3;
            string[] names = { "Code", "Name", "Amount" };
            for (int c = 0; c < 3; c++)
            {
                sheet.ColumnHeader.Cells[0, c].Text = names[c];
                sheet.ColumnHeader.Cells[0, c].Tag = sheet.ColumnHeader.Columns[c].Tag = "[C1:Pay],F" + c;
            }
            return grid;
        }

        [Fact]
        public async Task ColumnSettings_SaveAndRestoreALayout()
        {
            var db = new MemoryDb();
            var grid = Grid();
            var sheet = grid.ActiveSheet;
            sheet.Columns[1].Visible = false;

            var first = new SpreadItemSetting(db);
            await first.CreateDispItemSetBasic(grid, "PRG01", "P");
            Assert.Equal(new[] { "P0001", "P0002", "P0003" }, db.Basics.Select(b => b.表示項目ID));
            await first.ShowSpreadItemSetting(grid, "PRG01");
            await first.SaveProcess(true);
            var saved = Assert.Single(db.Sets);
            Assert.Equal(new[] { "1", "0", "1" }, saved.dispItemSetDtlModelList.OrderBy(d => d.表示順).Select(d => d.表示フラグ));

            sheet.Columns[1].Visible = true;   // the list was changed since
            var second = new SpreadItemSetting(db);
            await second.ShowSpreadItemSetting(grid, "PRG01");
            second.SetDispItemSetProcess(saved.表示項目設定SEQ);
            second.ReflectionProcess();
            Assert.Equal(new[] { true, false, true }, Enumerable.Range(0, 3).Select(c => sheet.Columns[c].Visible));
        }

        [Fact]
        public async Task ColumnSettings_ApplyToAListWithoutCategories()
        {
            var db = new MemoryDb();
            var grid = Grid();
            var sheet = grid.ActiveSheet;
            for (int c = 0; c < 3; c++) sheet.ColumnHeader.Cells[0, c].Tag = sheet.ColumnHeader.Columns[c].Tag = "F" + c;
            sheet.Columns[1].Visible = false;
            var ui = new SpreadItemSetting(db);
            await ui.CreateDispItemSetBasic(grid, "PRG01", "P");
            await ui.ShowSpreadItemSetting(grid, "PRG01");
            await ui.SaveProcess(true);
            Assert.Equal(new[] { "P0001", "P0002", "P0003" }, db.Sets.Single().dispItemSetDtlModelList.Select(d => d.表示項目ID));
            ui.ReflectionProcess();
            Assert.Equal(new[] { "Code", "Name", "Amount" }, Enumerable.Range(0, 3).Select(c => sheet.ColumnHeader.Cells[0, c].Text));
            Assert.Equal(new[] { true, false, true }, Enumerable.Range(0, 3).Select(c => sheet.Columns[c].Visible));
        }

        [Fact]
        public async Task ColumnSettings_SaveAsAnswerSavesTheRenamedSetAsANewOne()
        {
            var db = new MemoryDb();
            var grid = Grid();
            var first = new SpreadItemSetting(db);
            await first.CreateDispItemSetBasic(grid, "PRG01", "P");
            await first.ShowSpreadItemSetting(grid, "PRG01");
            await first.SaveProcess(true);

            var form = new Form();
            var ui = new SpreadItemSetting(db);
            form.Controls.Add(ui);
            form.Show();
            NsMessageBox.Initialize(new Messages(), form);
            await ui.ShowSpreadItemSetting(grid, "PRG01");
            All(ui).OfType<ucTextBox>().Single(t => t.Name == "txtSaveSetName").InputText = "B";
            using (Press("名前を付けて保存", "OK"))
            {
                All(ui).OfType<ucButton>().Single(b => b.Name == "btnSetting").PerformClick();
                for (var until = DateTime.Now.AddSeconds(10); !form.IsDisposed && DateTime.Now < until;) Application.DoEvents();
            }
            NsMessageBox.Initialize(new Messages());   // its owner went with the screen
            Assert.Equal(new[] { "", "B" }, db.Sets.Select(s => s.表示項目設定名称));
        }

        [Fact]
        public void EnterAndShiftEnter_MoveTheFocusOnFromTheInnerEditor()
        {
            using (var form = new Form())
            {
                var text = new ucTextBox();
                var number = new ucNumber { AllowNextBackShortCut = true };
                form.Controls.AddRange(new Control[] { new TextBox(), text, number, new TextBox() });
                form.Show();
                Control[] inner = { text.Controls["txtInputArea"], number.Controls["txtNumber"] };
                inner[0].Focus();
                PressKey(inner[0], Keys.Enter);
                Assert.True(inner[1].Focused);
                PressKey(inner[1], Keys.Shift | Keys.Enter);
                Assert.True(inner[0].Focused);
            }
        }

        /// <summary>The key as the focused editor raises it (Mono's SendKeys needs a window manager's active window).</summary>
        private static void PressKey(Control editor, Keys keys) =>
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { new KeyEventArgs(keys) });

        [Fact]
        public void Rescale_SetsPresetFontsAndScalesLayout()
        {
            var uc = new UserControl { Size = new Size(400, 300) };
            var text = new GcTextBox { Font = new Font(FontFamily.GenericSansSerif, 9f) };
            var number = new ucNumber();
            var spread = new FpSpread { Size = new Size(200, 100) };
            var button = new Button { Bounds = new Rectangle(10, 10, 100, 20) };
            uc.Controls.AddRange(new Control[] { text, number, spread, button });

            DisplayTidyUp.TidyUpScale(uc, DisplayTidyUp.ScaleSize.ScaleLarge);
            Assert.Equal(15f, text.Font.Size);
            Assert.Equal(15f, number.InputNumberControl.Font.Size);
            Assert.Equal(1.2f, spread.ActiveSheet.ZoomFactor);
            Assert.Equal(new Rectangle(12, 12, 120, 24), button.Bounds);
            Assert.Equal(new Size(400, 300), uc.Size);

            DisplayTidyUp.TidyUpScale(uc, DisplayTidyUp.ScaleSize.ScaleMedium);
            Assert.Equal(12f, text.Font.Size);
            Assert.InRange(button.Width, 99, 100);
        }

        [Fact]
        public void Rescale_UndoesOnlyThePresetItsOwnControlHad()
        {
            var large = new UserControl { Size = new Size(400, 300) };
            DisplayTidyUp.TidyUpScale(large, DisplayTidyUp.ScaleSize.ScaleLarge);
            // A fresh control set to Medium had no preset to undo: its layout stays as it is.
            var fresh = new UserControl { Size = new Size(400, 300) };
            var button = new Button { Bounds = new Rectangle(10, 10, 100, 20) };
            fresh.Controls.Add(button);
            DisplayTidyUp.TidyUpScale(fresh, DisplayTidyUp.ScaleSize.ScaleMedium);
            Assert.Equal(new Rectangle(10, 10, 100, 20), button.Bounds);
        }

        [Fact]
        public void LabelWrapping_BreaksByWidthEstimateAndCharacterCount()
        {
            var label = new GcLabel { Font = new Font(FontFamily.GenericSansSerif, 12f), Text = "abcdefghijklmnopqrstu" };
            var lines = LabelUtil.InsertLineBreaksByCharaCount(label, 120).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.All(lines, l => Assert.True(l.Length <= 9));
            Assert.Equal(label.Text, string.Concat(lines));

            Assert.Equal("abc" + Environment.NewLine + "def" + Environment.NewLine + "g", LabelUtil.InsertLineBreaks("abcdefg", 3));
        }

        [Fact]
        public void TooltipRules_DescribeTheFieldsInputRules()
        {
            var number = ToolTipSetting.GetToolTipMessage(ToolTipSetting.ControlType.NUMBER,
                new ToolTipDataModel { 符号状態 = ValueSignControl.Positive, 整数桁数 = 5, 小数桁数 = 2, 最大値 = 999, 必須 = true }, "");
            Assert.Equal("正数　整数部5桁　小数部2桁　最大値999" + Environment.NewLine + "※必須入力", number);

            var text = ToolTipSetting.GetToolTipMessage(ToolTipSetting.ControlType.TEXTBOX,
                new ToolTipDataModel { テキスト書式 = "Aa9", 最大文字数 = 10, 複数行 = true }, "Code");
            Assert.Equal("Code" + Environment.NewLine + "英数字のみ 10文字" + Environment.NewLine + "複数行", text);
        }

        [Fact]
        public void HoverMenu_OpensWithItsItemsOnMouseEnter()
        {
            UserSetting.LayoutScaleFactor = 1.25f;
            using (var form = new Form())
            using (var menu = new MouseHoverContextMenuStrip())
            {
                var target = new Button { Text = "menu" };
                form.Controls.Add(target);
                form.Show();
                menu.Items.Add("First", null, (s, e) => form.Close());
                menu.Items.Add("Second");
                menu.Control_MouseEnter(target, EventArgs.Empty);
                Assert.True(menu.Visible);
                Assert.Equal(new[] { "First", "Second" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal(11.25f, menu.Font.Size);
                // The item closes the form that holds the target: the menu closes and its hover timer stops, rather than ticking on the disposed target.
                menu.Items[0].PerformClick();
                for (var until = DateTime.Now.AddSeconds(1); DateTime.Now < until;) Application.DoEvents();
                Assert.False(menu.Visible);
            }
            // A form closed from code while its menu is open disposes the menu (held in the form's components) unclosed: the timer stops with it.
            var components = new Container();
            var holder = new Form();
            holder.Disposed += (s, e) => components.Dispose();
            var held = new MouseHoverContextMenuStrip(components);
            var button = new Button();
            holder.Controls.Add(button);
            holder.Show();
            held.Items.Add("Item");
            held.Control_MouseEnter(button, EventArgs.Empty);
            holder.Close();
            for (var until = DateTime.Now.AddSeconds(1); DateTime.Now < until;) Application.DoEvents();
            Assert.True(held.IsDisposed);
            UserSetting.LayoutScaleFactor = 1f;
        }

        [Fact]
        public void ScrollableHoverMenu_ScrollsToRowsPastItsHeightLimit()
        {
            using (var form = new Form())
            using (var menu = new MouseHoverScrollableContextMenu { MaxMenuHeight = 100 })
            {
                var target = new Button();
                form.Controls.Add(target);
                form.Show();
                menu.TargetControl = target;
                for (int i = 0; i < 20; i++) menu.AddItem(new CustomContextMenuItem("Row " + i));
                menu.ShowMenu();
                var panel = (ScrollableControl)((ToolStripControlHost)menu.Items[0]).Control;
                var last = panel.Controls[0].Controls[19];
                Assert.Equal(100, panel.Height);
                // The panel keeps the limit and scrolls far enough to reach the last row.
                Assert.True(panel.DisplayRectangle.Height >= last.Bottom);
                menu.Close();
            }
        }

        /// <summary>Message definitions in place of the application's: each id shown as is with an OK button.</summary>
        private class Messages : IMessageProvider
        {
            public void Initialize() { }
            public Dictionary<string, string> GetMessageType(string id, Dictionary<string, string> parameters, string detailMessage = null) =>
                new Dictionary<string, string> { ["icon"] = "0", ["caption"] = "", ["message"] = id, ["detail"] = "", ["buttons"] = "0" };
        }

        /// <summary>In-memory settings store in place of the application's database.</summary>
        private class MemoryDb : IDBAccessProvider
        {
            public List<DispItemBasicModel> Basics = new List<DispItemBasicModel>();
            public List<DispItemSetModel> Sets = new List<DispItemSetModel>();

            public Task<DataTable> GetDataAsync(string sql, Dictionary<string, object> parameters, bool readOnly) => Task.FromResult(new DataTable());
            public Task CreateDispItemSetBasic(string programId, string listId, List<DispItemBasicModel> basicItems) { Basics = basicItems; return Task.CompletedTask; }

            public Task<DataTable> GetSaveDispItemSetList(string programId, string listId)
            {
                var t = new DataTable();
                t.Columns.Add("表示項目設定SEQ");
                t.Columns.Add("表示項目設定名称");
                foreach (var s in Sets) t.Rows.Add(s.表示項目設定SEQ, s.表示項目設定名称);
                return Task.FromResult(t);
            }

            public Task<DataTable> GetTargetDispItemBasic(string programId, string listId)
            {
                var t = new DataTable();
                t.Columns.Add("表示項目ID");
                t.Columns.Add("項目名称");
                t.Columns.Add("フィールド名称");
                foreach (var b in Basics) t.Rows.Add(b.表示項目ID, b.項目名称, b.フィールド名称);
                return Task.FromResult(t);
            }

            public Task<List<DispItemSetModel>> GetSaveDispItemSetModelList(string programId, string listId) =>
                Task.FromResult(Sets.Select(s => new DispItemSetModel { 表示項目設定SEQ = s.表示項目設定SEQ, 表示項目設定名称 = s.表示項目設定名称, 適用フラグ = s.適用フラグ, デフォルト有無 = s.デフォルト有無 }).ToList());

            public Task<List<DispItemSetDtlModel>> GetSaveDispItemSetDtlModelList(string programId, string listId) =>
                Task.FromResult(Sets.SelectMany(s => s.dispItemSetDtlModelList).ToList());

            public Task DispItemSettingSaveProcess(DispItemSetModel setting, List<DispItemSetDtlModel> details, bool isNew)
            {
                if (isNew) setting.表示項目設定SEQ = Sets.Count + 1;
                foreach (var d in details)
                {
                    d.表示項目設定SEQ = setting.表示項目設定SEQ;
                    d.dispItemBasicModel = Basics.Single(b => b.表示項目ID == d.表示項目ID);
                }
                setting.dispItemSetDtlModelList = details;
                Sets.RemoveAll(s => s.表示項目設定SEQ == setting.表示項目設定SEQ);
                Sets.Add(setting);
                return Task.CompletedTask;
            }

            public Task DeleteDispItemSet(string programId, string listId, int dispItemSetSeq) => Task.CompletedTask;
            public Task SetTargetAppyFlg(string programId, string listId, int dispItemSetSeq) => Task.CompletedTask;
        }
    }
}
