using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Galvetix.Controls.Components
{
    /// <summary>
    /// Renderer of the hover menus: a strip with round corners (its region is cut round) and item
    /// images drawn no larger than MaxImageSize.
    /// </summary>
    public class RoundedContextMenuRenderer : ToolStripProfessionalRenderer
    {
        private const int CornerRadius = 8;

        /// <summary>Largest size an item image is drawn at; empty draws it as laid out.</summary>
        public Size MaxImageSize { get; set; } = Size.Empty;

        /// <summary>Keeps the first and last item clear of the round corners.</summary>
        public static void PrepareStripLayout(ToolStrip strip)
        {
            strip.Padding = new Padding(strip.Padding.Left, CornerRadius / 2, strip.Padding.Right, CornerRadius / 2);
        }

        /// <summary>Cuts the strip to its current bounds with round corners.</summary>
        public static void ApplyRegion(ToolStrip strip)
        {
            if (strip.Width <= 0 || strip.Height <= 0) return;
            using (var path = RoundedPath.Create(new Rectangle(0, 0, strip.Width, strip.Height), CornerRadius))
                strip.Region = new Region(path);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var path = RoundedPath.Create(new Rectangle(0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1), CornerRadius))
            using (var pen = new Pen(ColorTable.MenuBorder))
                e.Graphics.DrawPath(pen, path);
        }

        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            if (e.Image == null || MaxImageSize.IsEmpty || (e.ImageRectangle.Width <= MaxImageSize.Width && e.ImageRectangle.Height <= MaxImageSize.Height))
            {
                base.OnRenderItemImage(e);
                return;
            }
            Rectangle r = e.ImageRectangle;
            int w = Math.Min(r.Width, MaxImageSize.Width), h = Math.Min(r.Height, MaxImageSize.Height);
            e.Graphics.DrawImage(e.Image, new Rectangle(r.X + (r.Width - w) / 2, r.Y + (r.Height - h) / 2, w, h));
        }
    }
}
