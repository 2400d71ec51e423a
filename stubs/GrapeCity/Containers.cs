// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Containers): the captioned
// container and the radio group, on the WinForms GroupBox.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Win.Containers
{
    public class CaptionFormat
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color DisabledForeColor { get; set; }
    }

    public class GcContainer : GroupBox
    {
        public CaptionFormat CaptionFormat { get; } = new CaptionFormat();
        public Color SingleBorderColor { get; set; }
    }

    public class RadioButtonItem
    {
        public string Text { get; set; }
        public Font Font { get; set; }
    }

    public class GcRadioGroupBox : GroupBox
    {
        public Collection<RadioButtonItem> Items { get; } = new Collection<RadioButtonItem>();
    }
}
