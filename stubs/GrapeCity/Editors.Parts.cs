// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Editors): the setting objects
// that the editors expose (place holder, side buttons, spin, drop-down, styles). They keep the
// values they are given.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Win.Editors
{
    public class PlaceHolderStyle
    {
        public Font Font { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
    }

    /// <summary>Text shown while the editor is empty.</summary>
    public class PlaceHolder
    {
        public bool Enable { get; set; } = true;
        public string Text { get; set; } = "";
        public PlaceHolderStyle FloatingStyle { get; } = new PlaceHolderStyle();
        public PlaceHolderStyle NormalStyle { get; } = new PlaceHolderStyle();
    }

    public class SideButtonBase
    {
        public string Name { get; set; }
        public ButtonVisibility Visible { get; set; } = ButtonVisibility.ShowAlways;
        public bool Enabled { get; set; } = true;
    }

    public class DropDownButton : SideButtonBase
    {
    }

    public class SideButtonFlatAppearance
    {
        public int BorderSize { get; set; } = 1;
    }

    public class SpinButton : SideButtonBase
    {
        public Color BackColor { get; set; }
        public SideButtonFlatAppearance FlatAppearance { get; } = new SideButtonFlatAppearance();
        public event EventHandler SpinUp;
        public event EventHandler SpinDown;
    }

    public class SideButtonCollection : Collection<SideButtonBase>
    {
        public void AddRange(SideButtonBase[] buttons)
        {
            foreach (var b in buttons)
                Add(b);
        }
    }

    public class Spin
    {
        public bool AllowSpin { get; set; } = true;
        public bool SpinOnWheel { get; set; } = true;
        public bool SpinOnKeys { get; set; } = true;
        public bool Wrap { get; set; }
    }

    public class NumberSpin : Spin
    {
        public int Increment { get; set; } = 1;
    }

    public class DropDown
    {
        public bool AllowDrop { get; set; } = true;
        public bool AutoDropDown { get; set; }
        public bool AutoWidth { get; set; }
    }

    public class DateTimeDropDown : DropDown { }

    public class NumberDropDown : DropDown { }

    public class ListDropDown : DropDown { }

    /// <summary>Text shown instead of a null value.</summary>
    public class AlternateText
    {
        public string Text { get; set; } = "";
    }

    public class DateAlternateText : AlternateText { }

    public class NumberAlternateText : AlternateText { }

    public class Bevel
    {
        public Bevel(Color color, int width, int lightPercent, int darkPercent)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; set; }
        public int Width { get; set; }
    }

    public class Style
    {
        public Style(Color backColor, Bevel bevel, Color borderColor, BorderStyle borderStyle, Font font, TextEffect textEffect, Color foreColor, ContentAlignment contentAlignment)
        {
            BackColor = backColor;
            ForeColor = foreColor;
            Font = font;
            ContentAlignment = contentAlignment;
        }

        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
    }

    public class Line
    {
        public Line(LineStyle style, Color color)
        {
            Style = style;
            Color = color;
        }

        public LineStyle Style { get; set; }
        public Color Color { get; set; }
    }

    public class DropDownCalendar
    {
        public CalendarType CalendarType { get; set; }
        public int HeaderHeight { get; set; }
        public string HeaderFormat { get; set; }
        public Style LegendStyle { get; set; }
        public NavigatorOrientation NavigatorOrientation { get; set; }
        public CalendarNavigators ShowNavigator { get; set; }
        public bool ShowTodayMark { get; set; } = true;
        public bool ShowZoomButton { get; set; } = true;
        public Image TodayImage { get; set; }
        public bool UseHeaderFormat { get; set; }
    }
}
