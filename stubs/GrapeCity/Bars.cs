// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Bars): the progress bar, on the WinForms ProgressBar.
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Win.Bars
{
    public enum ProgressStyle { Continuous, Marquee }

    public class GcProgressBar : ProgressBar
    {
        public BorderStyle BorderStyle { get; set; }
        public string DisplayTextFormat { get; set; }
        public Color SingleBorderColor { get; set; }

        public new ProgressStyle Style
        {
            get => base.Style == ProgressBarStyle.Marquee ? ProgressStyle.Marquee : ProgressStyle.Continuous;
            set => base.Style = value == ProgressStyle.Marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
        }
    }
}
