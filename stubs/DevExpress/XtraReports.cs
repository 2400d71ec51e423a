// Stands in for DevExpress.XtraReports.UI (DevExpress XtraReports, v19.2): the bands and
// controls the web console's reports declare, and CreateDocument, which prints the bands over
// the rows of DataSource (sorted by the group and sort fields): page header, per group its header
// and footer, per row DataSourceRowChanged and the detail band, page footer. Each printed band
// applies its controls' data bindings and "[field]" texts, raises BeforePrint and yields its text
// rows (a table row each; labels at one height form one row).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public enum XRColumnSortOrder { None, Ascending, Descending }
    public enum GroupUnion { None, WholePage, WithFirstDetail }
    public enum GroupFooterUnion { None, WithLastDetail }
    [Flags] public enum VerticalAnchorStyles { None = 0, Top = 1, Bottom = 2, Both = 3 }

    public class XRControlStyle
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
    }

    public class StylePriority
    {
        public bool UseFont { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }

    public class XRBinding
    {
        public XRBinding(string propertyName, string dataMember, string formatString)
        { PropertyName = propertyName; DataMember = dataMember; FormatString = formatString; }
        public string PropertyName { get; }
        public string DataMember { get; }
        public string FormatString { get; }
    }

    public class XRBindingCollection : Collection<XRBinding>
    {
        public XRBinding Add(string propertyName, object dataSource, string dataMember) => Add(propertyName, dataSource, dataMember, null);

        public XRBinding Add(string propertyName, object dataSource, string dataMember, string formatString)
        {
            var binding = new XRBinding(propertyName, dataMember, formatString);
            Add(binding);
            return binding;
        }
    }

    public class ItemCollection<T> : Collection<T>
    {
        public void AddRange(T[] items) { foreach (var item in items) Add(item); }
    }

    public class XRControlCollection : ItemCollection<XRControl> { }
    public class XRTableRowCollection : ItemCollection<XRTableRow> { }
    public class XRTableCellCollection : ItemCollection<XRTableCell> { }
    public class BandCollection : ItemCollection<Band> { }
    public class GroupFieldCollection : ItemCollection<GroupField> { }
    public class FormattingRuleSheet : ItemCollection<FormattingRule> { }
    public class XRControlStyleSheet : ItemCollection<XRControlStyle> { }

    public class XRControl : Component, ISupportInitialize
    {
        internal string DesignText;

        public string Name { get; set; }
        public virtual string Text { get; set; } = string.Empty;
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public bool Visible { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool Multiline { get; set; }
        public bool KeepTogether { get; set; }
        public string NavigateUrl { get; set; } = string.Empty;
        public string Target { get; set; }
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
        public XRControlCollection Controls { get; } = new XRControlCollection();

        public event PrintEventHandler BeforePrint;

        public void BeginInit() { }
        public void EndInit() { }

        internal virtual IEnumerable<XRControl> Children => Controls;

        /// <summary>Sets the bound properties and "[field]" texts from the row, then raises BeforePrint.</summary>
        internal bool Print(object row)
        {
            DesignText = DesignText ?? Text;
            if (DataBindings.Count == 0 || DataBindings.All(b => b.PropertyName != "Text"))
            {
                bool any = false;
                var merged = Regex.Replace(DesignText ?? string.Empty, @"\[([^\[\]]+)\]", m =>
                    RowValue.TryGet(row, m.Groups[1].Value, out var v) && (any = true) ? RowValue.Format(v, null) : m.Value);
                if (any) Text = merged;
            }
            foreach (var binding in DataBindings)
                GetType().GetProperty(binding.PropertyName)?.SetValue(this, RowValue.Format(RowValue.Get(row, binding.DataMember), binding.FormatString));
            var e = new PrintEventArgs();
            BeforePrint?.Invoke(this, e);
            foreach (var child in Children.ToList()) child.Print(row);
            return !e.Cancel && Visible;
        }
    }

    public class XRLabel : XRControl { }

    public class XRLine : XRControl { }

    public class XRPageInfo : XRControl
    {
        public PageInfo PageInfo { get; set; }
        public string TextFormatString { get; set; }

        public override string Text
        {
            get => PageInfo == PageInfo.DateTime ? string.Format(TextFormatString ?? "{0}", DateTime.Now) : base.Text;
            set => base.Text = value;
        }
    }

    public class XRTable : XRControl
    {
        public XRTableRowCollection Rows { get; } = new XRTableRowCollection();
        public string OddStyleName { get; set; }
        public VerticalAnchorStyles AnchorVertical { get; set; }
        internal override IEnumerable<XRControl> Children => Rows;
    }

    public class XRTableRow : XRControl
    {
        public XRTableCellCollection Cells { get; } = new XRTableCellCollection();
        public double Weight { get; set; }
        internal override IEnumerable<XRControl> Children => Cells;
    }

    public class XRTableCell : XRControl
    {
        public double Weight { get; set; }
    }

    public class GroupField
    {
        public GroupField() { }
        public GroupField(string fieldName, XRColumnSortOrder sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }
        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; } = XRColumnSortOrder.Ascending;
    }

    public class FormattingRule : Component
    {
        public string Name { get; set; }
    }

    public class Band : XRControl
    {
        public float HeightF { get; set; }
    }

    public class DetailBand : Band
    {
        public GroupFieldCollection SortFields { get; } = new GroupFieldCollection();
        public bool KeepTogetherWithDetailReports { get; set; }
    }

    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }

    public class GroupHeaderBand : Band
    {
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        public GroupUnion GroupUnion { get; set; }
    }

    public class GroupFooterBand : Band
    {
        public GroupFooterUnion GroupUnion { get; set; }
    }

    public class ReportPrintOptions
    {
        public int DetailCountOnEmptyDataSource { get; set; } = 1;
    }

    public class DataSourceRowEventArgs : EventArgs { }

    public delegate void DataSourceRowEventHandler(object sender, DataSourceRowEventArgs e);

    /// <summary>One printed row: the texts of a table row or of labels at one height, with the
    /// links of cells that have a NavigateUrl.</summary>
    internal class PrintedRow
    {
        internal PrintedRow(string[] texts, string[] urls, string[] targets) { Texts = texts; Urls = urls; Targets = targets; }
        public string[] Texts { get; }
        public string[] Urls { get; }
        public string[] Targets { get; }
    }

    public class XtraReport : Band
    {
        readonly List<PrintedRow> m_rows = new List<PrintedRow>();
        object m_currentRow;
        bool m_created;

        public BandCollection Bands { get; } = new BandCollection();
        public object DataSource { get; set; }
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public FormattingRuleSheet FormattingRuleSheet { get; } = new FormattingRuleSheet();
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public ReportPrintOptions ReportPrintOptions { get; } = new ReportPrintOptions();
        public int DetailPrintCountOnEmptyDataSource { get => ReportPrintOptions.DetailCountOnEmptyDataSource; set => ReportPrintOptions.DetailCountOnEmptyDataSource = value; }
        public Margins Margins { get; set; }
        public int PageHeight { get; set; }
        public int PageWidth { get; set; }
        public PaperKind PaperKind { get; set; }
        public float SnapGridSize { get; set; }
        public string Version { get; set; }

        public event DataSourceRowEventHandler DataSourceRowChanged;

        public object GetCurrentRow() => m_currentRow;

        public object GetCurrentColumnValue(string columnName) => RowValue.Get(m_currentRow, columnName);

        public void CreateDocument()
        {
            m_rows.Clear();
            m_created = true;
            var rows = DataSource is IEnumerable e && !(DataSource is string) ? e.Cast<object>().ToList() : new List<object>();
            var groups = Bands.OfType<GroupHeaderBand>().ToList();
            var footers = Bands.OfType<GroupFooterBand>().ToList();
            var detail = Bands.OfType<DetailBand>().FirstOrDefault();

            var sortFields = groups.SelectMany(g => g.GroupFields).Concat(detail?.SortFields ?? Enumerable.Empty<GroupField>())
                .Where(f => f.SortOrder != XRColumnSortOrder.None).ToList();
            if (sortFields.Count > 0)
            {
                var keyed = rows.Select((r, i) => new { r, i }).ToList();
                keyed.Sort((a, b) =>
                {
                    foreach (var f in sortFields)
                    {
                        int c = compare(RowValue.Get(a.r, f.FieldName), RowValue.Get(b.r, f.FieldName));
                        if (c != 0) return f.SortOrder == XRColumnSortOrder.Descending ? -c : c;
                    }
                    return a.i.CompareTo(b.i);
                });
                rows = keyed.Select(k => k.r).ToList();
            }

            m_currentRow = rows.FirstOrDefault();
            print(Bands.OfType<PageHeaderBand>().FirstOrDefault());
            if (rows.Count == 0)
                for (int i = 0; i < ReportPrintOptions.DetailCountOnEmptyDataSource; i++) print(detail);
            for (int i = 0; i < rows.Count; i++)
            {
                int level = i == 0 ? 0 : groups.FindIndex(g => g.GroupFields.Any(f => compare(RowValue.Get(rows[i], f.FieldName), RowValue.Get(rows[i - 1], f.FieldName)) != 0));
                if (level < 0) level = groups.Count;
                if (i > 0) printFooters(footers, level);
                m_currentRow = rows[i];
                DataSourceRowChanged?.Invoke(this, new DataSourceRowEventArgs());
                for (int g = level; g < groups.Count; g++) print(groups[g]);
                print(detail);
            }
            if (rows.Count > 0) printFooters(footers, 0);
            print(Bands.OfType<PageFooterBand>().FirstOrDefault());
        }

        void printFooters(List<GroupFooterBand> footers, int level)
        {
            for (int g = footers.Count - 1; g >= level; g--) print(footers[g]);
        }

        static int compare(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            try { return Comparer.Default.Compare(a, b); }
            catch (ArgumentException) { return string.CompareOrdinal(a.ToString(), b.ToString()); }
        }

        void print(Band band)
        {
            if (band == null || !band.Print(m_currentRow)) return;
            var labels = new List<XRControl>();
            foreach (var control in band.Controls.Where(c => c.Visible).OrderBy(c => c.LocationFloat.Y).ThenBy(c => c.LocationFloat.X))
            {
                if (control is XRTable table)
                {
                    flush(labels);
                    foreach (var row in table.Rows.Where(r => r.Visible))
                        add(row.Cells.Where(c => c.Visible).Cast<XRControl>().ToList());
                }
                else if (!(control is XRLine))
                {
                    if (labels.Count > 0 && labels[0].LocationFloat.Y != control.LocationFloat.Y) flush(labels);
                    labels.Add(control);
                }
            }
            flush(labels);
        }

        void flush(List<XRControl> labels)
        {
            add(labels.ToList());
            labels.Clear();
        }

        void add(List<XRControl> controls)
        {
            if (controls.All(c => string.IsNullOrEmpty(c.Text))) return;
            m_rows.Add(new PrintedRow(controls.Select(c => c.Text ?? string.Empty).ToArray(),
                controls.Select(c => string.IsNullOrEmpty(c.NavigateUrl) ? null : c.NavigateUrl).ToArray(),
                controls.Select(c => c.Target).ToArray()));
        }

        internal IList<PrintedRow> Document
        {
            get
            {
                if (!m_created) CreateDocument();
                return m_rows;
            }
        }

        internal IEnumerable<string[]> TextRows => Document.Select(r => r.Texts);

        public void ExportToPdf(Stream stream) => PlainExport.WritePdf(stream, TextRows);
        public void ExportToCsv(Stream stream) => PlainExport.WriteText(stream, TextRows, ExportOptions.Csv);
        public void ExportToText(Stream stream) => PlainExport.WriteText(stream, TextRows, ExportOptions.Text);
    }
}
