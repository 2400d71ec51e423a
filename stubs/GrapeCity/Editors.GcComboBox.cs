// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Editors): the multi-column
// combo box and its list items, on the WinForms ComboBox.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GrapeCity.Win.Editors
{
    public class SubItem
    {
        public SubItem() { }

        public SubItem(object value) { Value = value; }

        public object Value { get; set; }
    }

    public class SubItemCollection : Collection<SubItem>
    {
        public void AddRange(SubItem[] items)
        {
            foreach (var i in items)
                Add(i);
        }
    }

    /// <summary>One row of a list: a value per column (SubItems) and a Tag.</summary>
    public class ListItem
    {
        internal ListItemCollection Owner;

        public ListItem() { }

        public ListItem(params SubItem[] subItems) { SubItems.AddRange(subItems); }

        public ListItem(string text) { Text = text; }

        public SubItemCollection SubItems { get; } = new SubItemCollection();

        public object Tag { get; set; }

        /// <summary>The value of the first column.</summary>
        public string Text
        {
            get => SubItems.Count == 0 ? "" : Convert.ToString(SubItems[0].Value);
            set
            {
                if (SubItems.Count == 0)
                    SubItems.Add(new SubItem(value));
                else
                    SubItems[0].Value = value;
            }
        }

        public override string ToString() => Owner?.Combo?.ItemText(this) ?? Text;
    }

    /// <summary>
    /// List items; those of a GcComboBox are kept in the WinForms list as well, so it shows them.
    /// </summary>
    public class ListItemCollection : Collection<ListItem>
    {
        internal GcComboBox Combo;

        public ListItem Add(string text)
        {
            var item = new ListItem(text);
            Add(item);
            return item;
        }

        public void AddRange(ListItem[] items)
        {
            foreach (var i in items)
                Add(i);
        }

        protected override void InsertItem(int index, ListItem item)
        {
            base.InsertItem(index, item);
            item.Owner = this;
            Combo?.BaseItems.Insert(index, item);
        }

        protected override void SetItem(int index, ListItem item)
        {
            base.SetItem(index, item);
            item.Owner = this;
            if (Combo != null)
                Combo.BaseItems[index] = item;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Combo?.BaseItems.RemoveAt(index);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Combo?.BaseItems.Clear();
        }
    }

    public class ListColumn
    {
        public ListColumn() { }

        public ListColumn(string header) { Header = header; }

        public string Header { get; set; }
        public bool Visible { get; set; } = true;
        public int Width { get; set; } = 100;
        public bool AutoWidth { get; set; }
    }

    public class ListColumnCollection : Collection<ListColumn>
    {
        public void AddRange(ListColumn[] columns)
        {
            foreach (var c in columns)
                Add(c);
        }
    }

    public class ListHeaderPane
    {
        public int Height { get; set; } = 20;
        public bool Visible { get; set; } = true;
    }

    public class ListGridLines
    {
        public Line VerticalLines { get; set; }
    }

    /// <summary>
    /// Shows each item as TextFormat ("[0]:[2]" = columns 0 and 2), else as its column
    /// TextSubItemIndex (-1: all columns).
    /// </summary>
    public class GcComboBox : ComboBox, ISupportInitialize
    {
        /// <summary>Designer batch initialisation; settings apply at once here.</summary>
        public void BeginInit() { }
        public void EndInit() { }

        public GcComboBox()
        {
            Items = new ListItemCollection { Combo = this };
        }

        public GcComboBox(IContainer container) : this() { container?.Add(this); }

        internal ObjectCollection BaseItems => base.Items;

        public new ListItemCollection Items { get; }

        public new ListItem SelectedItem
        {
            get => base.SelectedItem as ListItem;
            set => base.SelectedItem = value;
        }

        public ListColumnCollection ListColumns { get; } = new ListColumnCollection();
        public ListColumn ListDefaultColumn { get; } = new ListColumn();
        public ListHeaderPane ListHeaderPane { get; } = new ListHeaderPane();
        public ListGridLines ListGridLines { get; } = new ListGridLines();
        public int TextSubItemIndex { get; set; }
        public string TextFormat { get; set; } = "";
        public bool AutoGenerateColumns { get; set; } = true;
        public ListDropDown DropDown { get; } = new ListDropDown();
        public Spin Spin { get; } = new Spin();
        public SideButtonCollection SideButtons { get; } = new SideButtonCollection();
        public PlaceHolder PlaceHolder { get; } = new PlaceHolder();
        public bool UseCompatibleDrawing { get; set; }
        public bool HighlightText { get; set; }
        public ContentAlignment ContentAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public BorderStyle BorderStyle { get; set; }
        public new FlatStyleEx FlatStyle { get; set; }
        public ExitOnLeftRightKey ExitOnLeftRightKey { get; set; }
        public bool ExitOnLastChar { get; set; }
        public string EllipsisString { get; set; } = "";
        public EllipsisMode Ellipsis { get; set; }
        public Color SingleBorderColor { get; set; }
        public Color ActiveBackColor { get; set; }
        public Color ActiveForeColor { get; set; }
        public Color DisabledBackColor { get; set; }
        public Color DisabledForeColor { get; set; }

        /// <summary>
        /// Index of the first item after startIndex (-1: from the top) whose column subItemIndex
        /// equals s; -1 when there is none.
        /// </summary>
        public int FindStringExact(string s, int startIndex, int subItemIndex)
        {
            for (int i = startIndex + 1; i < Items.Count; i++)
            {
                var subItems = Items[i].SubItems;
                if (subItemIndex < subItems.Count && Convert.ToString(subItems[subItemIndex].Value) == s)
                    return i;
            }
            return -1;
        }

        internal string ItemText(ListItem item)
        {
            var subItems = item.SubItems;
            Func<int, string> column = i => i >= 0 && i < subItems.Count ? Convert.ToString(subItems[i].Value) : "";
            if (!string.IsNullOrEmpty(TextFormat))
                return Regex.Replace(TextFormat, @"\[(\d+)\]", m => column(int.Parse(m.Groups[1].Value)));
            if (TextSubItemIndex >= 0)
                return column(TextSubItemIndex);
            var parts = new string[subItems.Count];
            for (int i = 0; i < parts.Length; i++)
                parts[i] = column(i);
            return string.Join(" ", parts);
        }
    }
}
