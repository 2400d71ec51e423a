using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace BelneLin.Helpers
{
    public static class PatternHelper
    {
        public static string PatternLegend { get { return BelneLin.Properties.Resources.Info_PatternLegend; } }

        /// <summary>
        /// Splits every argument on spaces, commas and semicolons, and keeps the first spelling of
        /// each token, with duplicates found case-insensitively. For example "10-20, ^5" and
        /// "10-20" give ["10-20", "^5"]. A null argument throws.
        /// </summary>
        public static List<string> GetAllPatterns(params string[] patterns)
        {
            List<string> ret = new List<string>();

            foreach (var p in patterns)
            {
                foreach (var _p in p.Split(new char[] { ' ', ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!ret.Contains(_p, System.StringComparer.InvariantCultureIgnoreCase))
                    {
                        ret.Add(_p);
                    }
                }
            }

            return ret;
        }

        /// <summary> 
        /// Выполнить тестирование паттернов паттернов
        /// </summary>
        /// <param name="patterns">паттерны</param>
        /// <param name="value">значение для условия проверки паттернов</param>
        /// <param name="defaultInclude">значение по умолчанию для возвращения 
        /// true - значение необходимо включить
        /// false - значение необходимо исключить
        /// </param>
        /// <returns>результат тестирования</returns>
        /// <remarks>
        /// Особый случай: если паттерны отсутствуют, 
        /// то возвращается иначенние defaultInclude.
        /// </remarks>
        public static bool TestPatterns(List<string> patterns, string value, bool defaultInclude)
        {
            // Exclude patterns are checked before include patterns, so a value that matches both
            // is rejected.
            if (patterns.Count == 0) return defaultInclude; // особый случай - возвращаем значение по умолчанию

            bool hasExcludePatterns = patterns.Exists(p => IsExcludePattern(p));
            bool hasIncludePatterns = patterns.Exists(p => !IsExcludePattern(p));

            if (hasExcludePatterns)
            {
                foreach (string p in patterns) // инвертирующие
                {
                    if (TestExclude(p, value)) return false; // результат исключения
                }

                // With only exclude patterns, a value that none of them rejects falls back to the
                // default rather than being included.
                if (!hasIncludePatterns) return defaultInclude; // особый случай
            }

            if (hasIncludePatterns)
            {
                foreach (string p in patterns)
                {
                    if (TestInclude(p, value)) return true; // результат включения

                }
                // Once any include pattern exists, a value must match one of them; the default is
                // not used here.
                return false; // результат исключения
            }

            return defaultInclude; // особый случай
        }

        /// <summary>
        /// Проверка паттерна на корректность синтаксиса
        /// </summary>
        public static bool TestValid(string pattern)
        {
            if (string.IsNullOrWhiteSpace(pattern))
                return false;

            // проверка  месоположений символа '
            if (pattern.StartsWith("^"))
            {
                pattern = pattern.Substring(1);

                if (string.IsNullOrWhiteSpace(pattern))
                    return false; // это действительно пустой паттерн, явно же указано что это реально пустотак как иначе не содержал бы исключительного символа '
            }

            // A pattern with a dash counts as a numeric range "min-max", both parts parsed as
            // long. For example "^10-20" is valid, and "20-10" and "a-5" are not.
            if (pattern.Contains('-'))
            {
                int i = pattern.IndexOf('-');
                // A leading dash is refused, so negative lower bounds such as "-5-3" cannot be
                // written.
                if (i <= 0)
                    return false; // тире не должно быть первым или может отсутствовать в диапазоне

                {
                    long vMin;
                    if (!long.TryParse(pattern.Substring(0, i), out vMin))
                        return false; // нечислой формат значений

                    long vMax;
                    if (!long.TryParse(pattern.Substring(i + 1), out vMax))
                        return false; // нечислой формат значений

                    if (vMin > vMax)
                        return false; // перевернутый диапазон
                }
            }

            return true;
        }

        /// <summary>
        /// A null pattern throws here.
        /// </summary>
        public static bool IsExcludePattern(string pattern)
        {
            return pattern.StartsWith("^");
        }

        public static bool TestInclude(string pattern, string value)
        {
            return !IsExcludePattern(pattern) && TestMatch(pattern, value);
        }
        public static bool TestExclude(string pattern, string value)
        {
            return IsExcludePattern(pattern) && TestMatch(pattern, value);
        }

        /// <summary>
        /// Проверка значения по паттерну
        /// </summary>
        /// <remarks>
        /// Проверяет одно значение по одному паттерну, 
        /// логика включения и исключения не применяется.
        /// Исключительный символ игнорируется. 
        /// </remarks>
        public static bool TestMatch(string pattern, string value)
        {
            // The exclude marker is dropped, so the same matching serves both include and exclude
            // patterns.
            if (pattern.StartsWith("^"))
            {
                pattern = pattern.Substring(1);
            }

            if (pattern.Contains('-'))
            {
                // если паттерн диапазона

                int i = pattern.IndexOf('-');
                if (i <= 0)
                    return false; // тире не должно быть первым или может отсутствовать в диапазоне

                long v;

                // A value that is not an integer never matches a range. Both bounds are inclusive,
                // so "10-20" matches "10" and "20".
                if (!long.TryParse(value, out v))
                    return false; // если значение не значение целого числа, то это не подходит под паттерн диапазона

                {
                    long vMin;
                    if (!long.TryParse(pattern.Substring(0, i), out vMin))
                        return false; // нечислой формат значений

                    long vMax;
                    if (!long.TryParse(pattern.Substring(i + 1), out vMax))
                        return false; // нечислой формат значений

                    return (v >= vMin && v <= vMax);
                }
            }
            else
            {
                // если каркасный паттерн
                string pattern1 = "^" + Regex.Escape(pattern.Trim())
                    .Replace("\\?", ".")   // Если встречается "?" заменяем на "." (Любой символ)
                    .Replace("\\*", ".*?") // Если встречается "*" заменяем на ".*?" (Ноль или больше любых символов)
                    + "$";

                return Regex.IsMatch(value, pattern1, RegexOptions.IgnoreCase);
            }
        }
    }
}
