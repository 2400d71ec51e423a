// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Buttons): label, check box,
// radio button and button, each on the WinForms control it extends.
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Win.Common;

namespace GrapeCity.Win.Buttons
{
    public class GcLabel : Label
    {
        TextHAlign m_hAlign;
        TextVAlign m_vAlign = TextVAlign.Middle;

        public Color DisabledForeColor { get; set; }

        /// <summary>Shrinks the font so the text fits (kept as a setting here).</summary>
        public bool AutoShrink { get; set; }

        public EllipsisMode EllipsisMode
        {
            get => AutoEllipsis ? EllipsisMode.Character : EllipsisMode.None;
            set => AutoEllipsis = value != EllipsisMode.None;
        }

        public TextHAlign TextHAlign { get => m_hAlign; set { m_hAlign = value; Align(); } }

        public TextVAlign TextVAlign { get => m_vAlign; set { m_vAlign = value; Align(); } }

        void Align()
        {
            int row = m_vAlign == TextVAlign.Top ? 0 : m_vAlign == TextVAlign.Middle ? 1 : 2;
            // ContentAlignment values are 1 << (4 * row + column).
            TextAlign = (ContentAlignment)(1 << (4 * row + (int)m_hAlign));
        }
    }

    public class GcCheckBox : CheckBox
    {
        public Color DisabledForeColor { get; set; }
    }

    public class GcRadioButton : RadioButton
    {
        public Color DisabledForeColor { get; set; }
    }

    public class GcButton : Button
    {
    }
}
