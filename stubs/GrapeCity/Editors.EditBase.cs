// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Editors): the editor base and
// the text, postal-code and number editors, on the WinForms TextBox.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace GrapeCity.Win.Editors
{
    /// <summary>
    /// What the InputMan editors share. Colours and look settings are kept as given.
    /// </summary>
    public class EditBase : TextBox, ISupportInitialize
    {
        public EditBase() { }

        /// <summary>Designer batch initialisation; settings apply at once here.</summary>
        public void BeginInit() { }
        public void EndInit() { }

        public EditBase(IContainer container) : this() { container?.Add(this); }

        public ExitOnLeftRightKey ExitOnLeftRightKey { get; set; }
        public bool ExitOnLastChar { get; set; }
        public new FlatStyleEx FlatStyle { get; set; }
        public Color SingleBorderColor { get; set; }
        public Color ActiveBackColor { get; set; }
        public Color ActiveForeColor { get; set; }
        public Color DisabledBackColor { get; set; }
        public Color DisabledForeColor { get; set; }
        public EditMode EditMode { get; set; }
        public PlaceHolder PlaceHolder { get; } = new PlaceHolder();
        public SideButtonCollection SideButtons { get; } = new SideButtonCollection();

        /// <summary>Alignment of the text; only its horizontal part applies to a text box.</summary>
        public ContentAlignment ContentAlignment
        {
            get => m_contentAlignment;
            set
            {
                m_contentAlignment = value;
                int column = (int)value;
                while (column > 4) column >>= 4;
                TextAlign = column == 1 ? HorizontalAlignment.Left : column == 2 ? HorizontalAlignment.Center : HorizontalAlignment.Right;
            }
        }

        ContentAlignment m_contentAlignment = ContentAlignment.MiddleLeft;
    }

    public class GcTextBox : EditBase
    {
        public GcTextBox() { }

        public GcTextBox(IContainer container) : base(container) { }

        /// <summary>Selects the whole text when the editor gets the focus.</summary>
        public bool HighlightText { get; set; }
        public string EllipsisString { get; set; } = "";
        public EllipsisMode Ellipsis { get; set; }
        public LengthUnit MaxLengthUnit { get; set; }
        /// <summary>Characters allowed in the input (InputMan keywords); kept as given.</summary>
        public string Format { get; set; } = "";
        public AllowSpace AllowSpace { get; set; } = AllowSpace.Both;
        public int LineSpace { get; set; }
        public ScrollBarMode ScrollBarMode { get; set; }

        /// <summary>Raised for each key press before the text changes.</summary>
        public event EventHandler TextChanging;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            TextChanging?.Invoke(this, EventArgs.Empty);
            base.OnKeyPress(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (HighlightText)
                SelectAll();
        }
    }

    public class GcPostal : EditBase
    {
        public HighlightText HighlightText { get; set; }
    }

    /// <summary>Edit pattern of a number editor, e.g. "###,##0.00".</summary>
    public class NumberFields
    {
        internal string Pattern = "";

        public void SetFields(string pattern)
        {
            Pattern = pattern ?? "";
        }
    }

    /// <summary>Display pattern of a number editor while it has no focus.</summary>
    public class NumberDisplayFieldCollection
    {
        internal string Pattern = "";

        public void AddRange(string pattern)
        {
            Pattern += pattern ?? "";
        }

        public void Clear()
        {
            Pattern = "";
        }
    }

    /// <summary>
    /// Number editor: shows Value through the display pattern (or the edit pattern while it has
    /// the focus) and reads it back from the text when the focus leaves.
    /// </summary>
    public class GcNumber : EditBase
    {
        decimal? m_value;

        public GcNumber() { }

        public GcNumber(IContainer container) : base(container) { }

        public bool HighlightText { get; set; }
        public MaxMinBehavior MaxMinBehavior { get; set; }
        public decimal MinValue { get; set; } = -99999999m;
        public decimal MaxValue { get; set; } = 99999999m;
        public NumberFields Fields { get; } = new NumberFields();
        public NumberDisplayFieldCollection DisplayFields { get; } = new NumberDisplayFieldCollection();
        public RoundPattern RoundPattern { get; set; }
        public Color NegativeColor { get; set; }
        public bool UseNegativeColor { get; set; }
        public ValueSignControl ValueSign { get; set; }
        public NumberSpin Spin { get; } = new NumberSpin();
        public NumberAlternateText AlternateText { get; } = new NumberAlternateText();
        public NumberDropDown DropDown { get; } = new NumberDropDown();

        public event EventHandler ValueChanged;

        public decimal? Value
        {
            get => m_value;
            set
            {
                bool changed = m_value != value;
                m_value = value;
                ShowValue(Focused);
                if (changed)
                    ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        void ShowValue(bool editing)
        {
            string pattern = editing || DisplayFields.Pattern == "" ? Fields.Pattern : DisplayFields.Pattern;
            Text = m_value == null ? (editing ? "" : AlternateText.Text) : m_value.Value.ToString(pattern == "" ? "G" : pattern, CultureInfo.CurrentCulture);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            ShowValue(true);
            if (HighlightText)
                SelectAll();
        }

        /// <summary>
        /// Reads the typed number; out of range it is clamped (AdjustToMaxMin) or the old value stays.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            decimal typed;
            if (Text.Trim() == "")
                Value = null;
            else if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out typed))
            {
                if (typed >= MinValue && typed <= MaxValue)
                    Value = typed;
                else if (MaxMinBehavior == MaxMinBehavior.AdjustToMaxMin)
                    Value = Math.Min(MaxValue, Math.Max(MinValue, typed));
                else if (MaxMinBehavior == MaxMinBehavior.Clear)
                    Value = null;
            }
            ShowValue(false);
            base.OnLeave(e);
        }
    }
}
