/*
 * Static conversions, none of which return null: numbers parse with the invariant culture and fall
 * back to zero, strings lose their surrounding spaces, and dates fall back to a fixed minimum or
 * maximum. toDateTime is the hub for date work. It accepts DateTime values, culture-parsed text
 * and compact digit strings, and the display formatters and ToDBDate build on it together with
 * NsCheck.IsDBDate. The display formatters can render dates in the Japanese imperial calendar with
 * a Latin era letter from GetDateEraName. The ToDB methods map null and DBNull into database
 * values.
 */
using System;
using System.Globalization;
using Microsoft.VisualBasic;

namespace Galvetix.Common
{
    public class NsConvert
    {

        /// <summary>
        /// Trims only ASCII spaces, so tabs and full-width spaces stay; null and DBNull, whose
        /// ToString is empty, both become an empty string.
        /// </summary>
        static public string toString(object value)
        {
            string ret = "";
            if (value == null)
            {
                return ret;
            }
            return value.ToString()?.Trim(' ') ?? "";

        }
        /// <summary>
        /// Parses with NumberStyles.Number under the invariant culture, which allows surrounding
        /// whitespace, a sign and thousands separators such as "1,234". Failure or overflow leaves
        /// the TryParse output at 0; "40000" gives 0 because it exceeds the Int16 range.
        /// </summary>
        static public short toShort(object value)
        {
            short ret = 0;
            if (value == null)
            {
                return ret;
            }
            Int16.TryParse(value.ToString(),
                            System.Globalization.NumberStyles.Number,
                            System.Globalization.CultureInfo.InvariantCulture,
                            out ret);
            return ret;
        }
        /// <summary>
        /// Same parsing rules as toShort, within the Int32 range.
        /// </summary>
        static public int toInt(object value)
        {
            int ret = 0;
            if (value == null)
            {
                return ret;
            }
            Int32.TryParse(value.ToString(),
                            System.Globalization.NumberStyles.Number,
                            System.Globalization.CultureInfo.InvariantCulture,
                            out ret);
            return ret;
        }
        /// <summary>
        /// Same parsing rules as toShort, within the Int64 range.
        /// </summary>
        static public long toLong(object value)
        {
            long ret = 0;
            if (value == null)
            {
                return ret;
            }
            Int64.TryParse(value.ToString(),
                            System.Globalization.NumberStyles.Number,
                            System.Globalization.CultureInfo.InvariantCulture,
                            out ret);
            return ret;
        }
        /// <summary>
        /// Same parsing rules as toShort, giving decimal; unparseable text gives 0.
        /// </summary>
        static public decimal toDecimal(object value)
        {
            decimal ret = 0;
            if (value == null)
            {
                return ret;
            }
            Decimal.TryParse(value.ToString(),
                            System.Globalization.NumberStyles.Number,
                            System.Globalization.CultureInfo.InvariantCulture,
                            out ret);
            return ret;
        }
        /// <summary>
        /// Same parsing rules as toShort, giving double; unparseable text gives 0.
        /// </summary>
        static public double toDouble(object value)
        {
            double ret = 0;
            if (value == null)
            {
                return ret;
            }
            Double.TryParse(value.ToString(),
                            System.Globalization.NumberStyles.Number,
                            System.Globalization.CultureInfo.InvariantCulture,
                            out ret);
            return ret;
        }
        /// <summary>
        /// Same parsing rules as toShort, giving float; unparseable text gives 0.
        /// </summary>
        static public float toFloat(object value)
        {
            float ret = 0;
            if (value == null)
            {
                return ret;
            }
            Single.TryParse(value.ToString(),
                            System.Globalization.NumberStyles.Number,
                            System.Globalization.CultureInfo.InvariantCulture,
                            out ret);
            return ret;
        }
        /// <summary>
        /// Boolean.TryParse accepts "true" or "false" in any letter case with surrounding
        /// whitespace; other text such as "1" or "yes" ends as false.
        /// </summary>
        static public bool toBool(object value)
        {
            bool ret = false;
            if (value == null)
            {
                return ret;
            }

            if (Boolean.TryParse(value.ToString(), out ret))
            {
                return ret;
            }

            if (NsConvert.toString(value).ToUpper() == "TRUE")
            {
                return true;
            }

            if (NsConvert.toString(value).ToUpper() == "FALSE")
            {
                return true;
            }
            return ret;
        }

        /// <summary>
        /// Type "D" selects 1800-01-01 as the fallback for null and unusable input; any other type
        /// selects 2099-12-31. A DateTime argument must pass the exclusive IsDBDate(DateTime)
        /// check. Text parsed by DateTime.TryParse under the current culture is checked by day with
        /// inclusive bounds, so the boundary days themselves are kept.
        /// </summary>
        static public DateTime toDateTime(object value, string type = "D")
        {
            DateTime dt;
            DateTime dtMinDate = new DateTime(1800, 1, 1); //nullの場合は最小値
            if (type != "D")
            {
                dtMinDate = new DateTime(2099, 12, 31);    //nullの場合は最大値
            }
            if (value == null)
            {
                return dtMinDate;
            }
            if (value is System.DateTime)
            {
                DateTime dt1 = (DateTime)value;
                //看護で「Parameter 'value' must be of unsupported type System.DateTime, System.TimeSpan.」が発生する
                if (!NsCheck.IsDBDate(dt1))
                {
                    return dtMinDate;
                }
                return dt1;
            }
            if (DateTime.TryParse(value.ToString(), out dt))
            {
                //看護で「Parameter 'value' must be of unsupported type System.DateTime, System.TimeSpan.」が発生する
                if (dt.ToString("yyyyMMdd").CompareTo("18000101") < 0 || dt.ToString("yyyyMMdd").CompareTo("20991231") > 0)
                {
                    return dtMinDate;
                }
                return dt;
            }
            else if (NsConvert.toString(value).Length == 6)
            {
                // Only text that the general parse rejects reaches the compact forms, chosen by
                // trimmed length: 6 digits as yyyyMM on the first of the month, 8 as yyyyMMdd, 12
                // adding HHmm, 14 adding seconds, and 17 adding milliseconds. Each form is rebuilt
                // with separators and parsed with the invariant culture, and the results skip the
                // 1800 to 2099 check.
                if (DateTime.TryParse(NsConvert.toString(value).Substring(0, 4) + "-" + NsConvert.toString(value).Substring(4, 2)
                                      + "-01", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    return dt;
                }
            }
            else if (NsConvert.toString(value).Length == 8)
            {

                if (DateTime.TryParse(NsConvert.toString(value).Substring(0, 4) + "-" + NsConvert.toString(value).Substring(4, 2)
                                      + "-" + NsConvert.toString(value).Substring(6, 2), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    return dt;
                }
            }
            else if (NsConvert.toString(value).Length == 12)
            {
                if (DateTime.TryParse(NsConvert.toString(value).Substring(0, 4) + "-" + NsConvert.toString(value).Substring(4, 2) + "-" + NsConvert.toString(value).Substring(6, 2)
                                                + " " + NsConvert.toString(value).Substring(8, 2) + ":" + NsConvert.toString(value).Substring(10, 2) + ":" + "00", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    return dt;
                }
            }
            else if (NsConvert.toString(value).Length == 14)
            {
                if (DateTime.TryParse(NsConvert.toString(value).Substring(0, 4) + "-" + NsConvert.toString(value).Substring(4, 2) + "-" + NsConvert.toString(value).Substring(6, 2)
                                                + " " + NsConvert.toString(value).Substring(8, 2) + ":" + NsConvert.toString(value).Substring(10, 2) + ":" + NsConvert.toString(value).Substring(12, 2), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    return dt;
                }
            }
            else if (NsConvert.toString(value).Length == 17)
            {
                if (DateTime.TryParse(NsConvert.toString(value).Substring(0, 4) + "-" + NsConvert.toString(value).Substring(4, 2) + "-" + NsConvert.toString(value).Substring(6, 2)
                                                + " " + NsConvert.toString(value).Substring(8, 2) + ":" + NsConvert.toString(value).Substring(10, 2) + ":" + NsConvert.toString(value).Substring(12, 2) + "." + NsConvert.toString(value).Substring(14, 3), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    return dt;
                }
            }
            // Reached for other lengths or when the rebuilt text does not parse; "202413" becomes
            // "2024-13-01" and fails.
            return dtMinDate; //不明な値
        }

        /*======================================================
        * 
        * 日付を表示形式に整形する
        * 
        * ======================================================
        */

        /// <summary>
        /// 日付を表示形式に整形する
        /// </summary>
        /// <param name="value">目的の日付</param>
        /// <returns>整形された日付文字列</returns>
        static public string toDispDate(
                                    object value,
                                    string format = "",
                                    bool wareki = true,
                                    bool abbreviation = false)
        {
            string dispDate = "";
            System.Globalization.CultureInfo jp;

            // toDateTime maps unusable input to 1800-01-01, which the IsDBDate check below
            // rejects, so such values display as an empty string.
            System.DateTime targetDate = NsConvert.toDateTime(value);
            string strEraName = "";

            try
            {

                if (!NsCheck.IsDBDate(targetDate))
                {

                    return "";
                }

                // An empty format returns before the wareki branch, so the format text
                // NsProc.GetEnumDescription gives for the system date format setting is always
                // used with the current culture's calendar.
                if (format == "")
                {
                    return targetDate.ToString(NsProc.GetEnumDescription(NsSystem.SystemInfo._dateFormat));
                }
                if (wareki)
                {
                    // With JapaneseCalendar set on a ja-JP culture, year specifiers in format
                    // count within the current era; abbreviation prefixes the Latin era letter
                    // from GetDateEraName.
                    jp = new System.Globalization.CultureInfo("ja-JP");
                    jp.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();
                    if (abbreviation)
                    {
                        strEraName = GetDateEraName(targetDate, jp);
                    }
                    dispDate = strEraName + targetDate.ToString(format, jp);

                }
                else
                {
                    dispDate = targetDate.ToString(format);
                }
            }
            catch
            {

            }

            // Any formatting exception leaves dispDate empty, because it is only assigned after
            // formatting succeeds.
            return dispDate;
        }
        /// <summary>
        /// 日付を表示形式に整形する
        /// </summary>
        /// <param name="value">目的の日付</param>
        /// <returns>整形された日付文字列</returns>
        static public string toDispDateForList(
                                        object value,
                                        string formatId = "1",
                                        bool wareki = true)
        {
            string dispDate = "";
            System.Globalization.CultureInfo jp;

            System.DateTime targetDate = NsConvert.toDateTime(value);

            string format = "";


            try
            {

                if (!NsCheck.IsDBDate(targetDate))
                {

                    return "";
                }

                // Unknown format ids fall back to the date-only format. Times use the 24-hour clock.
                if (formatId == "2")
                {
                    if (wareki)
                    {
                        format = "yy/MM";
                    }
                    else
                    {
                        format = "yyyy/MM";
                    }
                }
                else if (formatId == "3")
                {

                    if (wareki)
                    {
                        format = "yy/MM/dd HH:mm";
                    }
                    else
                    {
                        format = "yyyy/MM/dd HH:mm";
                    }
                }
                else if (formatId == "4")
                {
                    if (wareki)
                    {
                        format = "yy/MM/dd HH:mm:ss";
                    }
                    else
                    {
                        format = "yyyy/MM/dd HH:mm:ss";
                    }

                }
                else
                {
                    if (wareki)
                    {
                        format = "yy/MM/dd";
                    }
                    else
                    {
                        format = "yyyy/MM/dd";
                    }
                }

                // In wareki mode the era letter is always prefixed, so formatId "1" gives the
                // letter followed by a two-digit era year, month and day; otherwise the result has
                // four-digit Gregorian years in the current culture.
                if (wareki)
                {
                    jp = new System.Globalization.CultureInfo("ja-JP");
                    jp.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();
                    dispDate = GetDateEraName(targetDate, jp) + targetDate.ToString(format, jp);
                }
                else
                {
                    dispDate = targetDate.ToString(format);
                }
            }
            catch
            {

            }

            return dispDate;
        }
        /// <summary>
        /// 和暦略語名を返す
        /// </summary>
        /// <param name="target"></param>
        /// <param name="Japanese"></param>
        /// <returns></returns>
        private static string GetDateEraName(System.DateTime target, System.Globalization.CultureInfo Japanese)
        {
            string retValue = "";
            string tmpValue = "";
            try
            {
                //和歴の年号を返す
                int EraNumber = Japanese.DateTimeFormat.Calendar.GetEra(target);
                //すべての英字を取得
                for (char ch = 'A'; ch <= 'Z'; ch++)
                {
                    //和歴略字(英字)を取得
                    tmpValue = ch.ToString();
                    //年号と和歴略字で年号が一致したら、その略字を返す
                    if (Japanese.DateTimeFormat.GetEra(tmpValue) == EraNumber)
                    {
                        // The first letter from A to Z whose era name the culture maps to the
                        // date's era wins. GetEra returns -1 for names it does not recognise,
                        // which never equals a real era, and if no letter matches the result stays
                        // empty.
                        retValue = tmpValue;
                        break;
                    }
                }
            }
            catch
            {
            }
            return retValue;
        }


        /// <summary>
        /// 郵便番号を変換する
        /// NOT NULLさせるため、不正値は「0」文字に
        /// </summary>
        /// <param name="value">目的の文字列</param>
        /// <returns>整形された文字列</returns>
        static public string toPostNo(object value)
        {
            try
            {
                string ret = toString(value);
                ret = ret.Trim();
                if (ret == "")
                {
                    ret = "0";              //NOT NULL項目のために、「0」文字
                }

                // Full-width digits become half-width before the hyphens are stripped, so they
                // survive the numeric test below.
                ret = Microsoft.VisualBasic.Strings.StrConv(
                                ret,
                                Microsoft.VisualBasic.VbStrConv.Narrow, 0);
                ret = ret.Replace("-", "");   //ハイフンを削除

                //トラブり回避
                //変換前の値が「９９－９９」のような入力で
                //悩んだら、「０」をテーブルにセットすることにする
                //NOT NULL対応で、「０」で返すことにした
                if (!NsCheck.IsNumeric(ret))   //true:数値
                {
                    ret = "0";
                }
                // Only the last seven chars are kept; "123456789" becomes "3456789".
                if (ret.Length > 7)
                {
                    ret = ret.Substring(ret.Length - 7);
                }
                // Padding to seven digits restores leading zeros, so "12" becomes "0000012". A
                // zero result is what empty, invalid and unparseable input end as, and it becomes
                // an empty string next, so those inputs return "" rather than "0".
                ret = NsConvert.toInt(ret).ToString("0000000");
                if (ret == "0000000")
                {
                    ret = "";     //「０」文字が不正時に変換されて入りこむのがイヤ。
                }

                return ret;
            }
            catch
            {
                throw;
            }
        }


        //System.DBNull対応の変換メソッド

        static public object ToDBString(object target)
        {
            // null and DBNull become DBNull.Value; anything else becomes its space-trimmed text,
            // so an empty string stays an empty string rather than DBNull.
            if (target == null || target is System.DBNull)
            {
                return System.DBNull.Value;
            }
            return NsConvert.toString(target);
        }

        /// <summary>
        /// null gives a boxed 0, but DBNull passes through as DBNull.Value; unparseable text also
        /// gives 0 through toInt.
        /// </summary>
        static public object ToDBInteger(object target)
        {
            if (target == null)
            {
                return 0;
            }

            if (target is System.DBNull)
            {
                return System.DBNull.Value;
            }
            return NsConvert.toInt(target);
        }

        /// <summary>
        /// Mirrors ToDBInteger for decimal, returning 0M for null.
        /// </summary>
        static public object ToDBDecimal(object target)
        {
            if (target == null)
            {
                return 0M;
            }

            if (target is System.DBNull)
            {
                return System.DBNull.Value;
            }
            return NsConvert.toDecimal(target);
        }

        /// <summary>
        /// null, DBNull and anything toDateTime maps to 1800-01-01 or earlier become DBNull.Value.
        /// With the "D" fallback, this covers unparseable text and DateTime values outside the
        /// IsDBDate range.
        /// </summary>
        static public object ToDBDate(object target)
        {
            if (target == null ||
                target is System.DBNull ||
                NsConvert.toDateTime(target) <= new DateTime(1800, 1, 1))
            {
                return System.DBNull.Value;
            }
            if (target is DateTime)
            {
                DateTime ret = (DateTime)target;
                if (ret == System.DateTime.MinValue)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return ret;
                }
            }
            else
            {
                DateTime ret;
                // Text is parsed again under the current culture; compact digit strings that this
                // parse rejects are converted by toDateTime instead.
                if (DateTime.TryParse(Convert.ToString(target), out ret))
                {
                    return ret;
                }
                else
                {
                    return NsConvert.toDateTime(target);
                }
            }
        }
    }
}
