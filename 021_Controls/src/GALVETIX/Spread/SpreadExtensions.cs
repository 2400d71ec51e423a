using System.Drawing;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using Galvetix.Controls;

namespace Galvetix.Spread
{
    /// <summary>The house style of list spreads, and column lookup by header text.</summary>
    public static class SpreadExtensions
    {
        /// <summary>Applies the list style to every sheet of the spread and hides the status bar if asked.</summary>
        public static void SetSpreadStyle(this FpSpread spread, bool readOnly = true, bool rowSelect = true, bool singleSelect = true,
            bool resizableColumns = false, bool resizableRows = false, bool hideRowHeader = true, bool hideStatusBar = true, bool themeSelectionColor = true)
        {
            foreach (SheetView sheet in spread.Sheets)
                sheet.SetSpreadStyle(readOnly, rowSelect, singleSelect, resizableColumns, resizableRows, hideRowHeader, themeSelectionColor);
            if (hideStatusBar) spread.StatusBarVisible = false;
        }

        /// <summary>
        /// Read-only, whole-row, single selection, fixed column widths and row heights, no row
        /// header and the theme's selection colour, unless told otherwise.
        /// </summary>
        public static void SetSpreadStyle(this SheetView sheet, bool readOnly = true, bool rowSelect = true, bool singleSelect = true,
            bool resizableColumns = false, bool resizableRows = false, bool hideRowHeader = true, bool themeSelectionColor = true)
        {
            sheet.OperationMode = readOnly ? OperationMode.ReadOnly : OperationMode.Normal;
            sheet.SelectionUnit = rowSelect ? SelectionUnit.Row : SelectionUnit.Cell;
            sheet.SelectionPolicy = singleSelect ? SelectionPolicy.Single : SelectionPolicy.MultiRange;
            for (int c = 0; c < sheet.ColumnCount; c++) sheet.Columns[c].Resizable = resizableColumns;
            sheet.Rows.Default.Resizable = resizableRows;
            sheet.RowHeader.Visible = !hideRowHeader;
            if (themeSelectionColor) sheet.SelectionBackColor = ColorCommon.secondaryColor250;
        }

        /// <summary>Index of the first column whose header text (any header row) or label is the name; -1 if none.</summary>
        public static int GetColumnIndexFromColumnName(this SheetView sheet, string columnName)
        {
            for (int c = 0; c < sheet.ColumnCount; c++)
            {
                if (sheet.Columns[c].Label == columnName) return c;
                for (int r = 0; r < sheet.ColumnHeader.RowCount; r++)
                    if (sheet.ColumnHeader.Cells[r, c].Text == columnName) return c;
            }
            return -1;
        }
    }
}
