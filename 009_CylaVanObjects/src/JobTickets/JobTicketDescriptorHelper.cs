/*
 * Builds the short text shown for a ticket in the player, and strips such decorations back out.
 * GetResultText fills a fixed "[priority] text [date time]" layout according to user settings.
 * CutOptionalInfo removes a leading priority tag and a trailing date and time block from
 * Description. Both use the same private formatters, so their output matches.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using GALVETIX.Time;

namespace CylaVan.Objects.JobTickets
{
    public static class JobTicketDescriptorHelper
    {
        /// <summary>
        /// Возвращает строку для отображения в плеере, исходя из расходящихся настроек пользователя.
        /// </summary>
        /// <param name="showPriority">Выставить true, если настройка пользователя "Отображать приоритет" активна.</param>
        /// <param name="showDate">Выставить true, если настройка пользователя "Отображать дату" активна.</param>
        /// <param name="showTime">Выставить true, если настройка пользователя "Отображать время" активна.</param>
        public static string GetResultText(JobTicket jobTicket, bool showPriority, bool showDate, bool showTime, CultureInfo cultureInfo)
        {
            // For Medium priority with all options on, the layout becomes "[Medium] text [<date>
            // <time>]". With showDate off, the date is dropped and the leftover "[ " is tightened.
            // With both off, "[ ]" shrinks to "[]" and " []" is removed.
            StringBuilder sb = new StringBuilder(@"[priority] text [date time]");
            string priority = showPriority ? GetPriority(jobTicket.Priority) : string.Empty;
            sb.Replace(@"[priority]", priority);
            if (jobTicket.EndTimePlanned != DateTimeEx.MinValue)
            {
                DateTimeEx dt = jobTicket.EndTimePlanned;
                string date = showDate ? GetDate(dt, cultureInfo) : string.Empty;
                sb.Replace(@"date", date);
                string time = showTime ? GetTime(dt) : string.Empty;
                sb.Replace(@"time", time);
                sb.Replace(@"[ ", @"[");
                sb.Replace(@" ]", @"]");
                sb.Replace(@" []", string.Empty);
            }
            else
            {
                // Without a planned end the whole bracket block goes, leaving a trailing space
                // that the final Trim removes.
                sb.Replace(@"[date time]", string.Empty);
            }
            // The description is inserted last, so words like date or time inside it are not
            // replaced by the steps above.
            sb.Replace(@"text", jobTicket.Description.Trim());
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Возвращает описание задачи со срезанными приоритетом, датой и временем.
        /// </summary>
        public static string CutOptionalInfo(JobTicket jobTicket, CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder(jobTicket.Description);
            string priority = GetPriority(jobTicket.Priority);
            // The tag is stripped only when Description starts with it, but StringBuilder.Replace
            // then removes every occurrence of it.
            if (jobTicket.Description.IndexOf(priority, System.StringComparison.Ordinal) == 0)
            {
                sb.Replace(priority, string.Empty);
            }
            // Date and time are stripped only when Description ends with ']' and a planned end is
            // set; empty brackets left behind are then removed.
            if (jobTicket.Description.Length > 0 && jobTicket.Description.Last() == ']' && jobTicket.EndTimePlanned != DateTimeEx.MinValue)
            {
                DateTimeEx dt = jobTicket.EndTimePlanned;
                string date = GetDate(dt, cultureInfo);
                string time = GetTime(dt);
                if (jobTicket.Description.Contains(date) || jobTicket.Description.Contains(time))
                {
                    sb.Replace(time, string.Empty);
                    sb.Replace(date, string.Empty);
                    sb.Replace(@"[]", string.Empty);
                    sb.Replace(@"[ ]", string.Empty);
                }
            }
            return sb.ToString().Trim();
        }

        private static string GetPriority(JobPriority jp)
        {
            // Uses the enum name, so JobPriority.Medium gives "[Medium]".
            return @"[" + jp + @"]";
        }

        private static string GetDate(DateTimeEx dt, CultureInfo cultureInfo)
        {
            // The date uses the culture passed in, while GetTime uses the short time pattern of
            // the current culture.
            return dt.ToString(@"d MMM.", cultureInfo);
        }

        private static string GetTime(DateTimeEx dt)
        {
            return dt.ToString(@"t");
        }
    }
}
