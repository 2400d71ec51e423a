// Stand-in for FarPoint Spread for Windows Forms (FarPoint.Win.Spread): a sheet, its cells, rows,
// columns and headers. Cells, rows and columns are made when first asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public enum OperationMode { Normal, ReadOnly, RowMode, SingleSelect, MultiSelect, ExtendedSelect }
    public enum CellHorizontalAlignment { General, Left, Center, Right }

    public class CellPadding
    {
        public int All { get; set; }
    }

    public class Cell
    {
        internal Action Changed;
        object m_value;

        public object Value { get => m_value; set { m_value = value; Changed?.Invoke(); } }

        /// <summary>The value as text; setting it sets the value.</summary>
        public string Text { get => Convert.ToString(Value); set => Value = value; }

        public object Tag { get; set; }
        /// <summary>This cell's own cell type; null when it has none (the column's then applies).</summary>
        public ICellType CellType { get; set; }
        public ComplexBorder Border { get; set; }
        public Color BackColor { get; set; }
        public int RowSpan { get; set; } = 1;
        public CellPadding CellPadding { get; set; }
    }

    /// <summary>Cells by row and column.</summary>
    public class Cells
    {
        internal Dictionary<(int Row, int Column), Cell> Items = new Dictionary<(int Row, int Column), Cell>();
        internal Action Changed;

        public Cell this[int row, int column]
        {
            get
            {
                Cell cell;
                if (!Items.TryGetValue((row, column), out cell))
                    Items[(row, column)] = cell = new Cell { Changed = Changed };
                return cell;
            }
        }
    }

    public class Column
    {
        readonly Column m_data;
        object m_tag;
        bool m_visible = true;

        /// <summary>data: for a header column, the sheet column it heads (Tag and Visible are its).</summary>
        internal Column(int index, Column data)
        {
            Index = index;
            m_data = data;
        }

        public int Index { get; internal set; }
        public ICellType CellType { get; set; }
        public object Tag { get => m_data == null ? m_tag : m_data.Tag; set { if (m_data == null) m_tag = value; else m_data.Tag = value; } }
        public bool Visible { get => m_data == null ? m_visible : m_data.Visible; set { if (m_data == null) m_visible = value; else m_data.Visible = value; } }
        public string Label { get; set; } = "";
        public float Width { get; set; } = 60f;
        public bool Resizable { get; set; } = true;
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
        public CellPadding CellPadding { get; set; }
    }

    public class Columns
    {
        readonly Func<int> m_count;
        readonly Func<int, Column> m_data;
        internal Dictionary<int, Column> Items = new Dictionary<int, Column>();

        internal Columns(Func<int> count, Func<int, Column> data)
        {
            m_count = count;
            m_data = data;
        }

        public int Count => m_count();

        public Column this[int index]
        {
            get
            {
                Column column;
                if (!Items.TryGetValue(index, out column))
                    Items[index] = column = new Column(index, m_data?.Invoke(index));
                return column;
            }
        }
    }

    public class Row
    {
        internal Row(int index) { Index = index; }

        public int Index { get; internal set; }
        public object Tag { get; set; }
        public Color BackColor { get; set; }
        public float Height { get; set; } = 20f;
        public ICellType CellType { get; set; }
        public bool Visible { get; set; } = true;
        public bool Resizable { get; set; } = true;
    }

    /// <summary>Rows by index; enumerating gives rows 0 to Count - 1.</summary>
    public class Rows : IEnumerable<Row>
    {
        readonly Func<int> m_count;
        internal Dictionary<int, Row> Items = new Dictionary<int, Row>();

        internal Rows(Func<int> count) { m_count = count; }

        public int Count => m_count();

        /// <summary>Settings for rows that have none of their own.</summary>
        public Row Default { get; } = new Row(-1);

        public Row this[int index]
        {
            get
            {
                Row row;
                if (!Items.TryGetValue(index, out row))
                    Items[index] = row = new Row(index);
                return row;
            }
        }

        public IEnumerator<Row> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ColumnHeader
    {
        internal ColumnHeader(SheetView sheet)
        {
            Rows = new Rows(() => RowCount);
            Columns = new Columns(() => sheet.ColumnCount, c => sheet.Columns[c]);
        }

        public int RowCount { get; set; } = 1;
        public Rows Rows { get; }
        public Columns Columns { get; }
        public Cells Cells { get; } = new Cells();
    }

    public class RowHeader
    {
        internal RowHeader(SheetView sheet)
        {
            Rows = new Rows(() => sheet.RowCount);
        }

        public bool Visible { get; set; } = true;
        public Rows Rows { get; }
    }

    /// <summary>
    /// One sheet of a grid. Row and column moves carry cells, rows and columns along.
    /// </summary>
    public class SheetView
    {
        int m_rowCount = 3;
        int m_columnCount = 3;
        internal FpSpread Owner;

        public SheetView()
        {
            Cells.Changed = () => Owner?.SheetChanged(this, false);
            Rows = new Rows(() => RowCount);
            Columns = new Columns(() => ColumnCount, null);
            ColumnHeader = new ColumnHeader(this);
            ColumnHeader.Cells.Changed = () => Owner?.SheetChanged(this, true);
            RowHeader = new RowHeader(this);
        }

        public int RowCount { get => m_rowCount; set { m_rowCount = value; Owner?.SheetChanged(this, true); } }
        public int ColumnCount { get => m_columnCount; set { m_columnCount = value; Owner?.SheetChanged(this, true); } }
        public Cells Cells { get; } = new Cells();
        public Rows Rows { get; }
        public Columns Columns { get; }
        public ColumnHeader ColumnHeader { get; }
        public RowHeader RowHeader { get; }
        public string SheetName { get; set; } = "Sheet1";
        public object Tag { get; set; }
        public OperationMode OperationMode { get; set; }
        public SelectionPolicy SelectionPolicy { get; set; }
        public SelectionUnit SelectionUnit { get; set; }
        public Color SelectionBackColor { get; set; }
        public float ZoomFactor { get; set; } = 1f;
        public int ActiveRowIndex { get; private set; }

        public void SetActiveCell(int row, int column)
        {
            ActiveRowIndex = row;
            Owner?.SheetChanged(this, false);
        }

        /// <summary>Moves row from to index to; the rows between shift by one.</summary>
        public void MoveRow(int from, int to, bool moveSelection)
        {
            Func<int, int> map = Shift(from, to);
            Cells.Items = Remap(Cells.Items, k => (map(k.Row), k.Column));
            Rows.Items = Remap(Rows.Items, map);
            foreach (var r in Rows.Items) r.Value.Index = r.Key;
            if (moveSelection && ActiveRowIndex == from)
                ActiveRowIndex = to;
            Owner?.SheetChanged(this, false);
        }

        /// <summary>Moves column from to index to, header included; the columns between shift by one.</summary>
        public void MoveColumn(int from, int to, bool moveSelection)
        {
            Func<int, int> map = Shift(from, to);
            Cells.Items = Remap(Cells.Items, k => (k.Row, map(k.Column)));
            ColumnHeader.Cells.Items = Remap(ColumnHeader.Cells.Items, k => (k.Row, map(k.Column)));
            Columns.Items = Remap(Columns.Items, map);
            ColumnHeader.Columns.Items = Remap(ColumnHeader.Columns.Items, map);
            foreach (var c in Columns.Items) c.Value.Index = c.Key;
            foreach (var c in ColumnHeader.Columns.Items) c.Value.Index = c.Key;
            Owner?.SheetChanged(this, true);
        }

        static Func<int, int> Shift(int from, int to)
        {
            return i => i == from ? to : from < to && i > from && i <= to ? i - 1 : to < from && i >= to && i < from ? i + 1 : i;
        }

        static Dictionary<TKey, TValue> Remap<TKey, TValue>(Dictionary<TKey, TValue> items, Func<TKey, TKey> map)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (var item in items)
                result[map(item.Key)] = item.Value;
            return result;
        }
    }
}
