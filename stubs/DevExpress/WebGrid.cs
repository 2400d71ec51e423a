// Stands in for DevExpress.Web ASPxGridView and ASPxGridViewExporter (DevExpress ASP.NET grid,
// v19.2): DataBind builds an HTML table from DataSource and Columns (a column's DataItemTemplate
// is instantiated per row), raising HtmlDataCellPrepared per cell and HtmlRowPrepared per row;
// the exporter writes the grid's rows as a plain PDF.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Data;
using DevExpress.XtraPrinting;

namespace DevExpress.Web
{
    public class GridViewDataColumn
    {
        public GridViewDataColumn() { }
        public GridViewDataColumn(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }

        public string FieldName { get; set; }
        public string Caption { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewDataItemTemplateContainer))]
        public ITemplate DataItemTemplate { get; set; }
    }

    public class GridViewColumnCollection : Collection<GridViewDataColumn> { }

    public class GridViewDataItemTemplateContainer : Control, INamingContainer, IDataItemContainer
    {
        internal GridViewDataItemTemplateContainer(object dataItem, int index, object keyValue, string text)
        { DataItem = dataItem; DataItemIndex = index; KeyValue = keyValue; Text = text; }

        public object DataItem { get; }
        public int DataItemIndex { get; }
        public int DisplayIndex => DataItemIndex;
        public object KeyValue { get; }
        public string Text { get; }
    }

    public class ASPxGridViewTableDataCellEventArgs : EventArgs
    {
        internal ASPxGridViewTableDataCellEventArgs(TableCell cell, GridViewDataColumn column, object value)
        { Cell = cell; DataColumn = column; CellValue = value; }

        public TableCell Cell { get; }
        public GridViewDataColumn DataColumn { get; }
        public object CellValue { get; }
    }

    public class ASPxGridViewTableRowEventArgs : EventArgs
    {
        readonly object m_row;

        internal ASPxGridViewTableRowEventArgs(TableRow row, object dataItem, object key)
        { Row = row; m_row = dataItem; KeyValue = key; }

        public TableRow Row { get; }
        public object KeyValue { get; }
        public object GetValue(string fieldName) => RowValue.Get(m_row, fieldName);
    }

    public delegate void ASPxGridViewTableDataCellEventHandler(object sender, ASPxGridViewTableDataCellEventArgs e);
    public delegate void ASPxGridViewTableRowEventHandler(object sender, ASPxGridViewTableRowEventArgs e);

    [ParseChildren(true), PersistChildren(false)]
    public class ASPxGridView : ASPxWebControl, INamingContainer
    {
        readonly List<object> m_keys = new List<object>();
        readonly List<TableRow> m_rows = new List<TableRow>();
        internal readonly List<string[]> TextRows = new List<string[]>();

        public ASPxGridView() : base(HtmlTextWriterTag.Table) { }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
        public object DataSource { get; set; }

        public event ASPxGridViewTableDataCellEventHandler HtmlDataCellPrepared;
        public event ASPxGridViewTableRowEventHandler HtmlRowPrepared;

        /// <summary>Builds the header and one row per data item (the key is the row index).</summary>
        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            Controls.Clear();
            m_keys.Clear();
            m_rows.Clear();
            TextRows.Clear();

            var header = new TableHeaderRow();
            var captions = new string[Columns.Count];
            for (int c = 0; c < Columns.Count; c++)
            {
                captions[c] = Columns[c].Caption ?? Columns[c].FieldName;
                header.Cells.Add(new TableHeaderCell { Text = HttpUtility.HtmlEncode(captions[c]) });
            }
            Controls.Add(header);
            TextRows.Add(captions);

            int index = 0;
            foreach (var item in DataSource as IEnumerable ?? new object[0])
            {
                object key = index;
                var row = new TableRow();
                var texts = new string[Columns.Count];
                Controls.Add(row);
                for (int c = 0; c < Columns.Count; c++)
                {
                    var column = Columns[c];
                    object value = RowValue.Get(item, column.FieldName);
                    texts[c] = RowValue.Format(value, null);
                    var cell = new TableCell();
                    row.Cells.Add(cell);
                    if (column.DataItemTemplate != null)
                    {
                        var container = new GridViewDataItemTemplateContainer(item, index, key, texts[c]) { ID = "r" + index + "c" + c };
                        column.DataItemTemplate.InstantiateIn(container);
                        cell.Controls.Add(container);
                        container.DataBind();
                    }
                    else
                        cell.Text = HttpUtility.HtmlEncode(texts[c]);
                    HtmlDataCellPrepared?.Invoke(this, new ASPxGridViewTableDataCellEventArgs(cell, column, value));
                }
                m_keys.Add(key);
                m_rows.Add(row);
                TextRows.Add(texts);
                HtmlRowPrepared?.Invoke(this, new ASPxGridViewTableRowEventArgs(row, item, key));
                index++;
            }
        }

        /// <summary>The control with the given ID in the column's template of the row with the given key.</summary>
        public Control FindRowCellTemplateControlByKey(object rowKey, GridViewDataColumn column, string id)
        {
            int row = m_keys.FindIndex(k => Equals(k, rowKey));
            int col = Columns.IndexOf(column);
            if (row < 0 || col < 0) return null;
            foreach (Control c in m_rows[row].Cells[col].Controls)
                if (c is GridViewDataItemTemplateContainer container) return container.FindControl(id);
            return null;
        }
    }

    /// <summary>Writes the rows of the grid named by GridViewID as a PDF download.</summary>
    public class ASPxGridViewExporter : Control
    {
        public string GridViewID { get; set; }

        public void WritePdfToResponse(string fileName)
        {
            var grid = NamingContainer.FindControl(GridViewID) as ASPxGridView;
            var response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/pdf";
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + fileName + ".pdf\"");
            PlainExport.WritePdf(response.OutputStream, grid != null ? grid.TextRows : new List<string[]>());
            response.End();
        }
    }
}
