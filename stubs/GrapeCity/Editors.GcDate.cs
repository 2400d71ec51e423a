// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Editors): the date editors, on
// the WinForms TextBox so that the era (和暦) patterns show as InputMan shows them.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using GrapeCity.Win.Editors.Fields;

namespace GrapeCity.Win.Editors
{
    /// <summary>
    /// Shows Value through DisplayFields (or Fields while it has the focus, or when DisplayFields
    /// is empty) and reads the typed date back when the focus leaves.
    /// </summary>
    public class GcDateTime : EditBase
    {
        DateTime? m_value;

        public GcDateTime()
        {
            Fields.Changed = DisplayFields.Changed = () => ShowValue(Focused);
        }

        public GcDateTime(IContainer container) : this() { container?.Add(this); }

        public DateFieldCollection Fields { get; } = new DateFieldCollection();
        public DateFieldCollection DisplayFields { get; } = new DateFieldCollection();
        public HighlightText HighlightText { get; set; }
        public FieldsEditMode FieldsEditMode { get; set; }
        public MaxMinBehavior MaxMinBehavior { get; set; }
        public DateTime MinValue { get; set; } = new DateTime(1, 1, 1);
        public DateTime MaxValue { get; set; } = new DateTime(9999, 12, 31);
        public char PromptChar { get; set; } = '_';
        public DropDownCalendar DropDownCalendar { get; } = new DropDownCalendar();
        public DateTimeDropDown DropDown { get; } = new DateTimeDropDown();
        public DateAlternateText AlternateText { get; } = new DateAlternateText();
        public Spin Spin { get; } = new Spin();

        public event EventHandler ValueChanged;

        public DateTime? Value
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

        /// <summary>Empties the editor: Value becomes null.</summary>
        public new void Clear()
        {
            Value = null;
        }

        void ShowValue(bool editing)
        {
            CultureInfo culture;
            string format = (editing || DisplayFields.Count == 0 ? Fields : DisplayFields).GetFormat(out culture);
            Text = m_value == null ? (editing ? "" : AlternateText.Text) : format == "" ? m_value.Value.ToString(culture) : m_value.Value.ToString(format, culture);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            ShowValue(true);
            if (HighlightText != HighlightText.None)
                SelectAll();
        }

        /// <summary>
        /// Reads the typed date in the edit pattern (or any form the culture reads); out of range
        /// it is clamped (AdjustToMaxMin), cleared (Clear) or the old value stays.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            CultureInfo culture;
            string format = Fields.GetFormat(out culture);
            DateTime typed;
            if (Text.Trim() == "")
                Value = null;
            else if (DateTime.TryParseExact(Text, format, culture, DateTimeStyles.AllowWhiteSpaces, out typed) || DateTime.TryParse(Text, culture, DateTimeStyles.AllowWhiteSpaces, out typed))
            {
                if (typed >= MinValue && typed <= MaxValue)
                    Value = typed;
                else if (MaxMinBehavior == MaxMinBehavior.AdjustToMaxMin)
                    Value = typed < MinValue ? MinValue : MaxValue;
                else if (MaxMinBehavior == MaxMinBehavior.Clear)
                    Value = null;
            }
            ShowValue(false);
            base.OnLeave(e);
        }
    }

    public class GcDate : GcDateTime
    {
        public GcDate() { }

        public GcDate(IContainer container) : base(container) { }
    }
}
