// Stand-in for FarPoint Spread for Windows Forms (FarPoint.Win): borders and image rendering.
using System.Drawing;

namespace FarPoint.Win
{
    public enum RenderStyle { Normal, Stretch, StretchAndScale, Tile }

    public class ComplexBorderSide
    {
        public ComplexBorderSide(Color color, int width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; }
        public int Width { get; }
    }

    /// <summary>Cell border by side; a null side is not drawn.</summary>
    public class ComplexBorder
    {
        public ComplexBorder(ComplexBorderSide left, ComplexBorderSide top, ComplexBorderSide right, ComplexBorderSide bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public ComplexBorderSide Left { get; }
        public ComplexBorderSide Top { get; }
        public ComplexBorderSide Right { get; }
        public ComplexBorderSide Bottom { get; }
    }
}
