/*
 * Extracts named capture-group values from a text with a caller-supplied regular expression and
 * returns them sorted by group name. Every match is visited, and when several matches capture the
 * same name their trimmed values are joined with one space, so (?<n>\d+) over "a 1 b 2" gives n =
 * "1 2". Any exception, such as an invalid pattern, gives an empty list instead.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BelneLin.Common;
using BelneLin.Common.Delegates;

namespace BelneLin.Helpers
{
    public static class RegexHelper
    {
        /// <summary>
        /// Получить переменные
        /// </summary>
        public static SortedList<string, string> GetVariables(string template, string text)
        {
            try
            {
                SortedList<string, string> ret = new SortedList<string, string>();

                Regex regex = new Regex(template);//Створення обєкту що шукатиме по шаблону
                foreach (Match match in regex.Matches(text))

                    if (match.Success)
                    {
                        foreach (string groupName in regex.GetGroupNames())
                        {
                            int id;
                            // Numbered groups, including the whole-match group 0, have integer
                            // names and are skipped, so only named groups are collected.
                            if (!int.TryParse(groupName, out id))
                            {
                                string value = match.Groups[groupName].Value;
                                if (ret.ContainsKey(groupName))
                                {
                                    ret[groupName] += " " + value.Trim();
                                }
                                else
                                {
                                    ret[groupName] = value.Trim();
                                }
                            }
                        }
                    }

                return ret;
            }
            catch
            {
                return new SortedList<string, string>(0);
            }
        }
    }
}
