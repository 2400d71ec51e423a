/*
 * A user control that draws one menu row: an optional icon in a picture box followed by a text
 * label, with the control resized to fit both. The constructor that takes arguments also attaches
 * a click handler that only runs while the control is Enabled. Both constructors end in SetUp,
 * which sets cursors and transparency, forwards the children's mouse and click events to the
 * control itself, and lays the row out once through ApplyStyle. The IconSize, IconTextSpacing,
 * ItemPadding, ItemFont, Icon and Text setters do not lay the row out again, so ApplyStyle must be
 * called after changing them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Galvetix.Controls
{
    public partial class CustomContextMenuItem : UserControl
    {
        public Font ItemFont
        {
            get => label1.Font;
            set => label1.Font = value;
        }

        private int _iconSize = 22;
        public int IconSize
        {
            get => _iconSize;
            set
            {
                // Negative sizes are clamped to 0, so IconSize = -4 yields a 0×0 picture box
                // rather than an exception.
                _iconSize = Math.Max(value, 0);
                pictureBox1.Size = new Size(_iconSize, _iconSize);
            }
        }

        private int _space = 5;

        public int IconTextSpacing
        {
            get => _space;
            // Clamped the same way, so the gap between icon and text is never negative.
            set => _space = Math.Max(value, 0);
        }

        /// <summary>
        /// Only ApplyStyle reads this padding; assigning it moves nothing until ApplyStyle runs.
        /// </summary>
        private Padding _padding = Padding.Empty;
        public Padding ItemPadding
        {
            get => _padding;
            set => _padding = value;
        }

        public Padding TitlePadding
        {
            get => label1.Padding;
            set => label1.Padding = value;
        }

        public bool SuppressOwnerActivation { get; set; } = true;

        /// <summary> アイコン </summary>
        public Image Icon
        {
            get => pictureBox1.BackgroundImage;
            set => pictureBox1.BackgroundImage = value;
        }

        /// <summary> ボタンに表示する文字 </summary>
        public string Text
        {
            get => label1.Text;
            // A null text is stored as an empty string, so the label never holds null.
            set => label1.Text = value ?? "";
        }

        public CustomContextMenuItem()
        {
            InitializeComponent();
            SetUp();
        }

        /// <summary>
        /// The click handler is wrapped rather than attached directly, so onClick is skipped when
        /// the item is disabled at click time, even for clicks forwarded from the icon or label.
        /// </summary>
        public CustomContextMenuItem(string text, Image icon = null, EventHandler onClick = null, bool suppressOwnerActivation = false)
        {
            InitializeComponent();
            Text = text;
            Icon = icon;
            Click += (s, e) =>
            {
                if (Enabled)
                {
                    onClick?.Invoke(s, e);
                }
            };
            SuppressOwnerActivation = suppressOwnerActivation;

            // SetUp runs after Text and Icon are assigned, so its ApplyStyle call measures the
            // real text and sees whether an icon exists.
            SetUp();
        }

        private void SetUp()
        {
            // コントロール初期化
            this.Cursor = Cursors.Hand;
            // Each child gets the hand cursor too, because the cursor over the icon or label is
            // taken from that child rather than from this control.
            foreach (Control c in this.Controls)
            {
                c.Cursor = Cursors.Hand;
            }
            this.BackColor = Color.Transparent;

            Margin = Padding.Empty;
            Padding = Padding.Empty;

            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.BackColor = Color.Transparent;
            // With AutoSize on, the label's PreferredWidth and PreferredHeight follow its text,
            // and ApplyStyle sizes the row from them.
            label1.AutoSize = true;
            label1.TextAlign = ContentAlignment.MiddleLeft;
            label1.BackColor = Color.Transparent;

            RegisterEvents();
            ApplyStyle();
        }

        /// <summary>
        /// Example with an icon: IconSize 22, label height 19, preferred width 60, spacing 5,
        /// padding 4 on every side gives h = 22, icon at (4, 4), label at (4 + 22 + 5, (22 − 19) /
        /// 2 + 4) = (31, 5), and a row of 22 + 5 + 60 + 8 = 95 by 22 + 8 = 30.
        /// </summary>
        public void ApplyStyle()
        {
            int h, x, y;
            if (pictureBox1.BackgroundImage != null)
            {
                pictureBox1.Visible = true;
                h = Math.Max(pictureBox1.Height, label1.PreferredHeight);
                x = ItemPadding.Left;
                y = (h - pictureBox1.Height) / 2 + ItemPadding.Top;
                pictureBox1.Location = new Point(x, y);

                x = pictureBox1.Left + pictureBox1.Width + _space;
                y = (h - label1.Height) / 2 + ItemPadding.Top;
                label1.Location = new Point(x, y);
                Size = new Size(
                    pictureBox1.Width + _space + label1.PreferredWidth + ItemPadding.Horizontal,
                    h + ItemPadding.Vertical);
            }
            else
            {
                // Without an icon the picture box is hidden and the label sits at the padding's
                // top-left corner, so the row is just the text plus padding.
                pictureBox1.Visible = false;
                label1.Location = new Point(ItemPadding.Left, ItemPadding.Top);
                Size = new Size(label1.PreferredWidth + ItemPadding.Horizontal, label1.PreferredHeight + ItemPadding.Vertical);
            }
        }

        private void RegisterEvents()
        {
            foreach (Control control in Controls)
            {
                // Forwarding makes hovering or clicking the icon or label count as the row itself,
                // so handlers on this control fire wherever in the row the mouse is.
                control.MouseEnter += (s, e) => OnMouseEnter(e);
                control.MouseLeave += (s, e) => OnMouseLeave(e);
                control.Click += (s, e) => OnClick(e);
            }
        }
    }
}
