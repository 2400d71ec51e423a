// Stand-in for FarPoint Spread for Windows Forms (FarPoint.Win.Spread.FpSpread): a grid of sheets,
// on the WinForms DataGridView, which shows the active sheet's values as text.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace FarPoint.Win.Spread
{
    public enum LegacyBehaviors { None, All }
    public enum CursorType { Normal, ColumnHeader, RowHeader, Viewport }
    public enum HitTestType { None, Viewport, ColumnHeader, RowHeader }
    public enum HorizontalPosition { Left, Center, Right, Nearest }
    public enum VerticalPosition { Top, Center, Bottom, Nearest }

    public class CellRange
    {
        public CellRange(int row, int column, int rowCount, int columnCount)
        {
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int Row { get; }
        public int Column { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }
    }

    public class HeaderHitTestInformation
    {
        public int Row { get; internal set; }
        public int Column { get; internal set; }
    }

    public class ViewportHitTestInformation
    {
        public int Row { get; internal set; }
        public int Column { get; internal set; }
    }

    /// <summary>What lies under a point; HeaderInfo or ViewportInfo is set by Type.</summary>
    public class HitTestInformation
    {
        public HitTestType Type { get; internal set; }
        public HeaderHitTestInformation HeaderInfo { get; internal set; }
        public ViewportHitTestInformation ViewportInfo { get; internal set; }
    }

    public class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(int row, int column, int x, int y, MouseButtons button, bool columnHeader, bool rowHeader)
        {
            Row = row;
            Column = column;
            X = x;
            Y = y;
            Button = button;
            ColumnHeader = columnHeader;
            RowHeader = rowHeader;
        }

        public int Row { get; }
        public int Column { get; }
        public int X { get; }
        public int Y { get; }
        public MouseButtons Button { get; }
        public bool ColumnHeader { get; }
        public bool RowHeader { get; }
        public bool Cancel { get; set; }
    }

    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);

    public class ActiveSheetChangingEventArgs : EventArgs
    {
        public ActiveSheetChangingEventArgs(int activatedSheetIndex)
        {
            ActivatedSheetIndex = activatedSheetIndex;
        }

        /// <summary>The sheet active until now.</summary>
        public int ActivatedSheetIndex { get; }
        public bool Cancel { get; set; }
    }

    public delegate void ActiveSheetChangingEventHandler(object sender, ActiveSheetChangingEventArgs e);

    public class StatusBar
    {
        public Color BackColor { get; set; }
    }

    public class SheetViewCollection : Collection<SheetView>
    {
        readonly FpSpread m_owner;

        internal SheetViewCollection(FpSpread owner) { m_owner = owner; }

        protected override void InsertItem(int index, SheetView item)
        {
            base.InsertItem(index, item);
            item.Owner = m_owner;
            if (m_owner.ActiveSheet == null)
                m_owner.ActiveSheet = item;
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            item.Owner = null;
            // The removed sheet has no index any more, so the change raises no ActiveSheetChanging.
            if (m_owner.ActiveSheet == item)
                m_owner.SetActiveSheet(Count > 0 ? this[0] : null, false);
        }
    }

    /// <summary>
    /// Sheets of cells. The grid shows the active sheet; hit tests and clicks are given in sheet
    /// rows and columns.
    /// </summary>
    public class FpSpread : DataGridView
    {
        SheetView m_active;
        readonly Dictionary<CursorType, Cursor> m_cursors = new Dictionary<CursorType, Cursor>();

        public FpSpread()
        {
            VirtualMode = true;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            Sheets = new SheetViewCollection(this);
            Sheets.Add(new SheetView());
        }

        /// <summary>
        /// The designer's form. The settings kept in the form's resources are read when they are
        /// this stand-in's sheet layout, XML of the form
        /// &lt;Spread&gt;&lt;Sheet Name="" ColumnCount="" HeaderRowCount=""&gt;&lt;Header Row="" Column=""&gt;text&lt;/Header&gt;&lt;/Sheet&gt;&lt;/Spread&gt;;
        /// anything else is ignored.
        /// </summary>
        public FpSpread(LegacyBehaviors legacyBehaviors, object settings) : this()
        {
            var xml = settings as string;
            if (xml == null || !xml.TrimStart().StartsWith("<Spread"))
                return;
            while (Sheets.Count > 0)
                Sheets.RemoveAt(0);
            foreach (var s in System.Xml.Linq.XElement.Parse(xml).Elements("Sheet"))
            {
                var sheet = new SheetView { SheetName = (string)s.Attribute("Name") ?? "Sheet1", ColumnCount = (int?)s.Attribute("ColumnCount") ?? 0 };
                sheet.ColumnHeader.RowCount = (int?)s.Attribute("HeaderRowCount") ?? 1;
                foreach (var h in s.Elements("Header"))
                    sheet.ColumnHeader.Cells[(int)h.Attribute("Row"), (int)h.Attribute("Column")].Text = h.Value;
                Sheets.Add(sheet);
            }
        }

        public SheetViewCollection Sheets { get; }

        public int ActiveSheetIndex => m_active == null ? -1 : Sheets.IndexOf(m_active);

        public SheetView ActiveSheet
        {
            get => m_active;
            set => SetActiveSheet(value, true);
        }

        internal void SetActiveSheet(SheetView value, bool notify)
        {
            if (m_active == value)
                return;
            if (notify && m_active != null && value != null)
            {
                var e = new ActiveSheetChangingEventArgs(ActiveSheetIndex);
                ActiveSheetChanging?.Invoke(this, e);
                if (e.Cancel)
                    return;
            }
            m_active = value;
            SheetChanged(value, true);
        }

        public bool StatusBarVisible { get; set; }
        public StatusBar StatusBar { get; } = new StatusBar();

        /// <summary>True while a cell is being edited.</summary>
        public new bool EditMode => IsCurrentCellInEditMode;

        public event ActiveSheetChangingEventHandler ActiveSheetChanging;
        public new event CellClickEventHandler CellClick;

        public SheetView GetSheet(int index) => Sheets[index];

        public new HitTestInformation HitTest(int x, int y)
        {
            var hit = base.HitTest(x, y);
            var info = new HitTestInformation();
            if (hit.Type == DataGridViewHitTestType.ColumnHeader)
            {
                info.Type = HitTestType.ColumnHeader;
                info.HeaderInfo = new HeaderHitTestInformation { Row = 0, Column = hit.ColumnIndex };
            }
            else if (hit.Type == DataGridViewHitTestType.Cell)
            {
                info.Type = HitTestType.Viewport;
                info.ViewportInfo = new ViewportHitTestInformation { Row = hit.RowIndex, Column = hit.ColumnIndex };
            }
            return info;
        }

        /// <summary>The cell under the point; row and column -1 when there is none.</summary>
        public CellRange GetCellFromPixel(int rowViewportIndex, int columnViewportIndex, int x, int y)
        {
            var hit = base.HitTest(x, y);
            return hit.Type == DataGridViewHitTestType.Cell ? new CellRange(hit.RowIndex, hit.ColumnIndex, 1, 1) : new CellRange(-1, -1, 0, 0);
        }

        public Rectangle GetViewportRectangle(int rowViewportIndex, int columnViewportIndex)
        {
            var r = DisplayRectangle;
            return new Rectangle(r.X, r.Y + ColumnHeadersHeight, r.Width, Math.Max(0, r.Height - ColumnHeadersHeight));
        }

        /// <summary>Scrolls the active sheet's active row into view.</summary>
        public void ShowActiveCell(VerticalPosition vertical, HorizontalPosition horizontal)
        {
            int row = m_active?.ActiveRowIndex ?? -1;
            if (row >= 0 && row < RowCount)
                FirstDisplayedScrollingRowIndex = row;
        }

        public Cursor GetCursor(CursorType type)
        {
            Cursor cursor;
            return m_cursors.TryGetValue(type, out cursor) ? cursor : Cursors.Default;
        }

        public void SetCursor(CursorType type, Cursor cursor)
        {
            m_cursors[type] = cursor;
            Cursor = cursor;
        }

        /// <summary>Shows a change of the active sheet: its size and headers (layout) or its values.</summary>
        internal void SheetChanged(SheetView sheet, bool layout)
        {
            if (sheet != m_active)
                return;
            if (layout)
            {
                RowCount = 0;
                ColumnCount = sheet?.ColumnCount ?? 0;
                for (int c = 0; c < ColumnCount; c++)
                {
                    Columns[c].HeaderText = sheet.ColumnHeader.Cells[0, c].Text;
                    Columns[c].Visible = sheet.Columns[c].Visible;
                }
                RowCount = sheet?.RowCount ?? 0;
            }
            Invalidate();
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            e.Value = m_active?.Cells[e.RowIndex, e.ColumnIndex].Text;
            base.OnCellValueNeeded(e);
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            var p = PointToClient(MousePosition);
            CellClick?.Invoke(this, new CellClickEventArgs(Math.Max(e.RowIndex, 0), e.ColumnIndex, p.X, p.Y, e.Button, e.RowIndex < 0, e.ColumnIndex < 0));
        }
    }
}
