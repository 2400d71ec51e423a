// Stands in for DevExpress.XtraPrinting and DevExpress.Utils (DevExpress printing library): the
// layout values the web console's reports set, their export options, and a plain export of the
// printed rows (a minimal PDF with one text line per row, CSV/text as UTF-8).
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}

namespace DevExpress.XtraPrinting
{
    public struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        { Left = left; Right = right; Top = top; Bottom = bottom; Dpi = dpi; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
    }

    public enum TextAlignment { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    [Flags]
    public enum BorderSide { None = 0, Left = 1, Top = 2, Right = 4, Bottom = 8, All = 15 }

    public enum EncodingType { Default, UTF8 }

    public enum PageInfo { None, DateTime }

    public class ExportOptions
    {
        public TextExportOptions Csv { get; } = new TextExportOptions { Separator = "," };
        public TextExportOptions Text { get; } = new TextExportOptions { Separator = "\t" };
        public TitledExportOptions Html { get; } = new TitledExportOptions();
        public TitledExportOptions Mht { get; } = new TitledExportOptions();
        public ImageExportOptions Image { get; } = new ImageExportOptions();
        public XlsExportOptions Xls { get; } = new XlsExportOptions();
    }

    public class TextExportOptions
    {
        public EncodingType EncodingType { get; set; }
        public string Separator { get; set; }
        internal Encoding Encoding => EncodingType == EncodingType.UTF8 ? new UTF8Encoding(true) : Encoding.Default;
    }

    public class TitledExportOptions { public string Title { get; set; } }

    public class ImageExportOptions { public ImageFormat Format { get; set; } = ImageFormat.Png; }

    public class XlsExportOptions { public string SheetName { get; set; } }

    /// <summary>Writes rows of text as a plain document.</summary>
    internal static class PlainExport
    {
        /// <summary>A minimal valid PDF (PDF 1.4, Helvetica, A4): one line per row, cells joined by
        /// two spaces, as many pages as the lines need.</summary>
        public static void WritePdf(Stream stream, IEnumerable<string[]> rows)
        {
            var lines = new List<string>();
            foreach (var row in rows) lines.Add(string.Join("  ", row).Replace("\r", "").Replace('\n', ' '));
            const int perPage = 60;
            int pages = Math.Max(1, (lines.Count + perPage - 1) / perPage);
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            var kids = new StringBuilder();
            for (int p = 0; p < pages; p++)
            {
                var content = new StringBuilder("BT /F1 9 Tf 12 TL 40 800 Td\n");
                for (int i = p * perPage; i < Math.Min(lines.Count, (p + 1) * perPage); i++)
                    content.Append('(').Append(Escape(lines[i])).Append(") Tj T*\n");
                content.Append("ET");
                int pageNo = objects.Count + 1;
                kids.Append(pageNo).Append(" 0 R ");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (pageNo + 1) + " 0 R >>");
                objects.Add("<< /Length " + Latin1.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }
            objects[1] = "<< /Type /Pages /Kids [" + kids.ToString().Trim() + "] /Count " + pages + " >>";

            var offsets = new List<long>();
            var ms = new MemoryStream();
            void put(string s) { var b = Latin1.GetBytes(s); ms.Write(b, 0, b.Length); }
            put("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(ms.Length);
                put((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = ms.Length;
            var sb = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var o in offsets) sb.Append(o.ToString("0000000000", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            put(sb.ToString());
            ms.WriteTo(stream);
        }

        /// <summary>Rows as separated text; a value holding the separator, a quote or a line break
        /// is quoted.</summary>
        public static void WriteText(Stream stream, IEnumerable<string[]> rows, TextExportOptions options)
        {
            var writer = new StreamWriter(stream, options.Encoding);
            foreach (var row in rows)
            {
                var cells = new string[row.Length];
                for (int i = 0; i < row.Length; i++)
                {
                    var v = row[i] ?? string.Empty;
                    cells[i] = v.IndexOfAny((options.Separator + "\"\r\n").ToCharArray()) >= 0 ? "\"" + v.Replace("\"", "\"\"") + "\"" : v;
                }
                writer.WriteLine(string.Join(options.Separator, cells));
            }
            writer.Flush();
        }

        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
    }
}
