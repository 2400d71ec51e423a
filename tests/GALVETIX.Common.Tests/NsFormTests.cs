using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Galvetix.Common;
using GrapeCity.Win.Buttons;
using GrapeCity.Win.Editors;
using GrapeCity.Win.Spread.InputMan.CellType;
using Xunit;

namespace GALVETIX.Common.Tests
{
    public class NsFormTests
    {
        [Fact]
        public void ChangeGengoType_SwitchesEraAndGregorianDisplay()
        {
            using (var form = new Form())
            {
                var panel = new Panel();
                var date = new GcDate { Value = new DateTime(2024, 4, 1) };
                var spread = new FpSpread();
                var cellType = new GcDateTimeCellType();
                spread.ActiveSheet.Columns[0].CellType = cellType;
                panel.Controls.Add(date);
                form.Controls.Add(panel);
                form.Controls.Add(spread);

                NsProc.ChangeGengoType(form, NsSystem.DateFormat.Wareki);
                Assert.Equal("令和 06年04月01日", date.Text);
                Assert.NotEmpty(cellType.Fields);

                NsProc.ChangeGengoType(form, NsSystem.DateFormat.Seireki);
                Assert.Equal("2024年04月01日", date.Text);

                NsProc.ChangeGengoType(form, NsSystem.DateFormat.Custom, "yyyy/MM/dd");
                Assert.Equal("2024/04/01", date.Text);
                Assert.Equal("ggg ee年MM月dd日", NsProc.GetEnumDescription(NsSystem.DateFormat.Wareki));
            }
        }

        [Fact]
        public void SelectByTag_FindsComboItemsAndSpreadCells()
        {
            var combo = new GcComboBox();
            combo.Items.Add("東京").Tag = "13";
            combo.Items.Add("大阪").Tag = "27";
            NsProc.SetSelectedItemByTagGcComboBox(combo, "27");
            Assert.Equal(1, combo.SelectedIndex);
            NsProc.SetSelectedItemByTagGcComboBox(combo, "99");
            Assert.Equal(-1, combo.SelectedIndex);

            var sheet = new SheetView();
            var cellType = new GcComboBoxCellType();
            cellType.Items.Add("東京").Tag = "13";
            sheet.Columns[1].CellType = cellType;
            NsProc.Spread.SetSelectedItemByTagGcComboBoxCellType(sheet, 0, 1, "13");
            Assert.Equal("東京", sheet.Cells[0, 1].Value);
            Assert.Equal("13", NsProc.Spread.GetSelectedTagGcComboBoxCellType(sheet, 0, 1));
            NsProc.Spread.SetSelectedItemByTagGcComboBoxCellType(sheet, 0, 1, "99");
            Assert.Equal("", NsProc.Spread.GetSelectedTagGcComboBoxCellType(sheet, 0, 1));
        }

        [Fact]
        public void InitializeForm_StylesEditorsAtEveryDepth()
        {
            NsSystem.ColorInfo._main = Color.FromArgb(240, 240, 240);
            NsSystem.ColorInfo._caption._backColor = Color.FromArgb(1, 2, 3);
            NsSystem.ColorInfo._input._focusBackColor = Color.FromArgb(4, 5, 6);
            using (var form = new Form())
            {
                var shortcut = new GcShortcut();
                var text = new GcTextBox();
                var date = new GcDate();
                var label = new GcLabel();
                var spread = new FpSpread();
                var panel = new Panel();
                panel.Controls.Add(date);
                panel.Controls.Add(label);
                form.Controls.Add(text);
                form.Controls.Add(panel);
                form.Controls.Add(spread);

                NsSystem.InitializeForm(form, shortcut);

                Assert.Equal(NsSystem.ColorInfo._main, form.BackColor);
                Assert.True(text.HighlightText && text.ExitOnLastChar);
                Assert.Equal(FlatStyleEx.Office2007Silver, date.FlatStyle);
                Assert.Equal(MaxMinBehavior.Reject, date.MaxMinBehavior);
                Assert.Equal(Color.FromArgb(4, 5, 6), date.ActiveBackColor);
                Assert.Equal(Color.FromArgb(1, 2, 3), label.BackColor);
                Assert.Equal("NextControl", shortcut.GetShortcuts(date).Single(s => s.Keys == Keys.Enter).Action);
                Assert.IsType<FarPoint.Win.Spread.CellType.TextCellType>(spread.ActiveSheet.ColumnHeader.Columns[0].CellType);
                Assert.Equal(BorderStyle.FixedSingle, spread.BorderStyle);
            }

            // A designed form's own shortcut component is found and used when none is passed.
            using (var form = new DesignedForm())
            {
                var text = new GcTextBox();
                form.Controls.Add(text);
                NsSystem.InitializeForm(form);
                Assert.Equal("NextControl", form.Shortcut.GetShortcuts(text).Single(s => s.Keys == Keys.Enter).Action);
            }
        }

        class DesignedForm : Form
        {
            private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
            public readonly GcShortcut Shortcut;
            public DesignedForm() { Shortcut = new GcShortcut(components); }
        }
    }
}
