// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Editors.Fields): the fields of
// a date editor and their pattern ("ggg ee年MM月dd日", "yyyy/MM/dd" ...).
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

namespace GrapeCity.Win.Editors.Fields
{
    /// <summary>
    /// One part of a date pattern. Format is the part in .NET date-format terms.
    /// </summary>
    public abstract class DateField
    {
        public char PromptChar { get; set; } = '_';

        internal abstract string Format { get; }

        /// <summary>True for the parts that need the Japanese calendar (era and era year).</summary>
        internal virtual bool IsEra => false;
    }

    /// <summary>Era name: "ggg" gives 令和, "g" the letter R.</summary>
    public class DateEraField : DateField
    {
        internal string Pattern = "ggg";
        internal override string Format => Pattern.Length >= 2 ? "gg" : "g";
        internal override bool IsEra => true;
    }

    /// <summary>Year: "yyyy"/"yy" Gregorian; "ee"/"e" year of the era.</summary>
    public class DateYearField : DateField
    {
        internal string Pattern = "yyyy";
        internal override string Format => Pattern.Replace('e', 'y');
        internal override bool IsEra => Pattern[0] == 'e';
    }

    public class DateMonthField : DateField
    {
        internal string Pattern = "MM";
        internal override string Format => Pattern;
    }

    public class DateDayField : DateField
    {
        internal string Pattern = "dd";
        internal override string Format => Pattern;
    }

    /// <summary>Hours, minutes or seconds ("HH", "mm", "ss").</summary>
    public class DateTimePartField : DateField
    {
        internal string Pattern = "HH";
        internal override string Format => Pattern;
    }

    public class DateLiteralField : DateField
    {
        public string Text { get; set; } = "";
        internal override string Format => "'" + Text.Replace("'", "''") + "'";
    }

    /// <summary>
    /// The fields of a date editor; a change is reported to the editor so it shows it at once.
    /// </summary>
    public class DateFieldCollection : Collection<DateField>
    {
        internal System.Action Changed;

        public void AddRange(DateField[] fields)
        {
            foreach (var f in fields)
                Items.Add(f);
            Changed?.Invoke();
        }

        /// <summary>
        /// Adds the fields of an InputMan date pattern: g (era), e (era year), y, M, d, H, h, m, s;
        /// anything else, or text in quotes, is literal.
        /// </summary>
        public void AddRange(string pattern)
        {
            for (int i = 0; i < pattern.Length;)
            {
                char c = pattern[i];
                int n = 1;
                while (i + n < pattern.Length && pattern[i + n] == c)
                    n++;
                string run = pattern.Substring(i, n);
                DateField field;
                if (c == '\'' && pattern.IndexOf('\'', i + 1) > i)
                {
                    n = pattern.IndexOf('\'', i + 1) - i + 1;
                    field = new DateLiteralField { Text = pattern.Substring(i + 1, n - 2) };
                }
                else if (c == 'g') field = new DateEraField { Pattern = run };
                else if (c == 'e' || c == 'y') field = new DateYearField { Pattern = run };
                else if (c == 'M') field = new DateMonthField { Pattern = run };
                else if (c == 'd') field = new DateDayField { Pattern = run };
                else if ("Hhms".IndexOf(c) >= 0) field = new DateTimePartField { Pattern = run };
                else field = new DateLiteralField { Text = run };
                Items.Add(field);
                i += n;
            }
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }

        /// <summary>The .NET format string of all fields, and the culture to format with.</summary>
        internal string GetFormat(out CultureInfo culture)
        {
            var sb = new StringBuilder();
            bool era = false;
            foreach (var f in this)
            {
                sb.Append(f.Format);
                era |= f.IsEra;
            }
            culture = new CultureInfo("ja-JP");
            if (era)
                culture.DateTimeFormat.Calendar = new JapaneseCalendar();
            return sb.ToString();
        }
    }
}
