using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Galvetix.Controls
{
    internal static class RoundedPath
    {
        /// <summary>Rectangle with corners of the given radius (a plain rectangle for radius 0).</summary>
        public static GraphicsPath Create(Rectangle r, int radius)
        {
            var path = new GraphicsPath();
            int d = radius * 2;
            if (radius <= 0 || d > r.Width || d > r.Height) { path.AddRectangle(r); return path; }
            path.AddArc(r.X, r.Y, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }

    /// <summary>Borderless form whose corners are cut round by CornerRadius.</summary>
    public class RoundedForm : Form
    {
        private int _cornerRadius = 8;

        public RoundedForm()
        {
            FormBorderStyle = FormBorderStyle.None;
        }

        [DefaultValue(8)]
        public int CornerRadius
        {
            get => _cornerRadius;
            set { _cornerRadius = value; ApplyRegion(); }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyRegion();
        }

        private void ApplyRegion()
        {
            if (Width <= 0 || Height <= 0) return;
            using (var path = RoundedPath.Create(new Rectangle(0, 0, Width, Height), _cornerRadius))
                Region = new Region(path);
        }
    }

    /// <summary>Panel drawn with round corners and a one-pixel border in BorderColor.</summary>
    public class RoundedPanel : Panel
    {
        private Color _borderColor = Color.LightGray;
        private int _cornerRadius = 5;

        public RoundedPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Color BorderColor { get => _borderColor; set { _borderColor = value; Invalidate(); } }

        public int CornerRadius { get => _cornerRadius; set { _cornerRadius = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var path = RoundedPath.Create(new Rectangle(0, 0, Width - 1, Height - 1), _cornerRadius))
            using (var pen = new Pen(_borderColor))
                e.Graphics.DrawPath(pen, path);
        }
    }

    /// <summary>Horizontal line across the control, inside LineMargin.</summary>
    public class HorizontalLineSeparator : Control
    {
        private Color _lineColor = Color.LightGray;
        private int _lineThickness = 1;
        private Padding _lineMargin = Padding.Empty;

        public HorizontalLineSeparator()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            Height = 5;
        }

        public Color LineColor { get => _lineColor; set { _lineColor = value; Invalidate(); } }
        public int LineThickness { get => _lineThickness; set { _lineThickness = value; Invalidate(); } }
        public Padding LineMargin { get => _lineMargin; set { _lineMargin = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = _lineMargin.Top + (Height - _lineMargin.Vertical) / 2;
            using (var pen = new Pen(_lineColor, _lineThickness))
                e.Graphics.DrawLine(pen, _lineMargin.Left, y, Width - _lineMargin.Right, y);
        }
    }
}
