/*
 * Static checks that each return a bool for one input rule: date ranges, numeric and length
 * limits, character classes, postal codes, mail, phone, URL and uniqueness within a DataTable.
 * Most string checks first treat input that NsConvert.toString reduces to null, empty or
 * whitespace as valid when allowNull is true. They then apply a regex, a parse or a Shift_JIS byte
 * count. Most catch any exception and return false, so a null value with allowNull false gives
 * false rather than an error; IsNumeric and IsPostNo instead rethrow. Some checks build on others,
 * such as IsPostNo on IsNumeric and IsFullWidthKana on IsWide.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using Newtonsoft.Json.Linq;

namespace Galvetix.Common
{
    public class NsCheck
    {
        /// <summary>
        /// Compares the date as a yyyyMMdd string, which sorts the same way as the dates themselves
        /// for four-digit years. Both bounds are exclusive, so 1800-01-01 and 2099-12-31 give
        /// false, and the time of day is ignored.
        /// </summary>
        static public bool IsDateSh(DateTime target)
        {
            if (target.ToString("yyyyMMdd").CompareTo("18000101") <= 0 || target.ToString("yyyyMMdd").CompareTo("20991231") >= 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Accepts anything DateTime.TryParse reads under the current culture, including text with
        /// a time part; no range check is made here, unlike IsDateSh and IsDBDate.
        /// </summary>
        static public bool IsDate(string target, bool allowNull = true)
        {
            try
            {
                //空を許可して無し
                if (allowNull && (!IsInput(NsConvert.toString(target))))
                {
                    return true;
                }
                DateTime tmp;

                if (!DateTime.TryParse(target, out tmp))
                {
                    return false;
                }
                return true;

            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Tries three tests in turn and passes on the first success: a 64-bit integer parse, a
        /// decimal parse under the current culture, and a plain ASCII digit regex. The decimal
        /// parse, with its default styles, also takes signs, a decimal point and thousands
        /// separators such as "1,234". The regex catches digit strings too long for either type; a
        /// 30-digit string fails both parses but passes. With allowNull false, a null value reaches
        /// value.ToString() and the exception is rethrown to the caller.
        /// </summary>
        static public bool IsNumeric(object value, bool allowNull = true)
        {
            try
            {
                //空を許可して無し
                if (allowNull && (!IsInput(NsConvert.toString(value))))
                {
                    return true;
                }
                //半角数字、先頭にマイナス有
                long tmpi;
                if (Int64.TryParse(value.ToString(), out tmpi))
                {
                    return true;
                }

                decimal tmpd;
                if (Decimal.TryParse(value.ToString(), out tmpd))
                {
                    return true;
                }
                if (Regex.IsMatch(NsConvert.toString(value), "^[0-9]+$"))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                throw;
            }
        }

        static public bool IsPostNo(string target, bool allowNull = true)
        { 
            try
            {
                //空を許可して無し
                if (allowNull && (!IsInput(NsConvert.toString(target))))
                {
                    return true;
                }
                //半角以外の場合は数字チェックをパスしないので、
                //強制的に半角にする
                target = target.Trim();
                // Reached with allowNull false and whitespace-only input, which trims to empty and
                // fails here; a null target throws on Trim and is rethrown.
                if (target == "")
                {
                    return false;
                }
                // StrConv with Narrow turns full-width digits into half-width ones so they can
                // pass the numeric test; the hyphens are then removed, so "123-4567" and "1234567"
                // both become seven digits.
                target = Microsoft.VisualBasic.Strings.StrConv(
                                target,
                                Microsoft.VisualBasic.VbStrConv.Narrow, 0);
                //変換後、「1234567」の様にハイフンなしで入力して
                //しまったときの処理
                target = target.Replace("-", "");   //ハイフンを削除

                // IsNumeric runs with its default allowNull true, so input that was only hyphens,
                // now empty, passes here and is rejected by the length test below.
                if (!IsNumeric(target))
                {
                    return false;
                }
                if (target.Length != 7)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false for null, empty or whitespace-only text and true otherwise; the allowNull
        /// checks of the other methods rely on this.
        /// </summary>
        static public bool IsInput(string value)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Both bounds are inclusive, and maxLength comes before minLength in the parameters.
        /// Lengths count the UTF-16 chars of the untrimmed value. A null value with allowNull false
        /// throws on value.Length and the catch reports false.
        /// </summary>
        static public bool IsLength(string value, int maxLength, int minLength, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput(NsConvert.toString(value)))
                {
                    return true;
                }
                if (value.Length < minLength)
                {
                    return false;
                }
                if (value.Length > maxLength)
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Inclusive upper bound on the untrimmed length; maxLength 3 accepts "abc" and rejects
        /// "abcd".
        /// </summary>
        static public bool IsMaxLength(string value, int maxLength, bool allowNull = true)
        {
            try
            {

                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (value.Length > maxLength)
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Inclusive lower bound, the counterpart of IsMaxLength; minLength 2 rejects "a" and
        /// accepts "ab".
        /// </summary>
        static public bool IsMinLength(string value, int minLength, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (value.Length < minLength)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Inclusive on both ends, with maxValue before minValue in the parameters; a range of 1 to
        /// 10 accepts 1 and 10 and rejects 0 and 11.
        /// </summary>
        static public bool IsInRange(int value, int maxValue, int minValue, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (value < minValue || value > maxValue)
                {
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Inclusive upper limit; maxValue 5 accepts 5 and rejects 6.
        /// </summary>
        static public bool IsMaxValue(int value, int maxValue, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (value > maxValue)
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Inclusive lower limit; minValue 0 accepts 0 and rejects -1.
        /// </summary>
        static public bool IsMinValue(int value, int minValue, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (value < minValue)
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// The local part must start with an ASCII letter, digit or underscore and may then hold
        /// dots, slashes and hyphens. The domain must end in a dot and at least two letters, digits
        /// or underscores. Multi-label domains match because the first domain class also takes
        /// dots, while a plus sign anywhere fails.
        /// </summary>
        static public bool IsMail(string value, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }

                if (!Regex.IsMatch(value, @"^[A-Za-z0-9_]+[A-Za-z0-9_\./-]*@[A-Za-z0-9_\.-]+\.[A-Za-z0-9_]{2,}$"))
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Reads the column's value from every row of its owning table and compares the values with
        /// object equality, so boxed numbers compare by value and two DBNull cells count as
        /// duplicates. A null column counts as unique; a column with no table throws inside and
        /// gives false.
        /// </summary>
        static public bool IsUniqueInColumn(DataColumn col)
        {
            try
            {
                if (col == null)
                {
                    return true;
                }
                var values = col.Table.AsEnumerable()
                    .Select(row => row[col])
                    .ToArray();
                if (values.Distinct().Count() != values.Length)
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Builds one key per row by joining the named columns' ToString values with commas, and
        /// returns false if any key repeats; two rows holding 1 and "x" both give "1,x". DBNull
        /// renders as an empty string, so a null cell and an empty string match. Null or empty
        /// inputs count as unique, and an unknown column name throws and gives false.
        /// </summary>
        static public bool IsUniqueInTable(DataTable dt, List<string> columnNames)
        {
            try
            {
                if (dt == null || columnNames == null || columnNames.Count == 0)
                {
                    return true;
                }
                var values = dt.AsEnumerable()
                    .Select(row => String.Join(",", columnNames.Select(col => row[col].ToString())))
                    .ToArray();
                if (values.Distinct().Count() != values.Length)
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Same key building as the overload above, but by column position; an index out of range
        /// gives false through the catch.
        /// </summary>
        static public bool IsUniqueInTable(DataTable dt, List<int> columnIndex)
        {
            try
            {
                if (dt == null || columnIndex == null || columnIndex.Count == 0)
                {
                    return true;
                }
                var values = dt.AsEnumerable()
                    .Select(row => String.Join(",", columnIndex.Select(index => row[index].ToString())))
                    .ToArray();
                if (values.Distinct().Count() != values.Length)
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Accepts an optional sign followed by ASCII digits of any length, so a true result does
        /// not mean the text fits in an int. Decimal points, separators and surrounding spaces
        /// fail.
        /// </summary>
        static public bool IsInt(string value, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (!Regex.IsMatch(value, @"^[-+]?[0-9]+$"))
                {
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// When a decimal point is present there must be digits on both sides, so "5." and ".5"
        /// fail. The .NET \d also matches non-ASCII Unicode digits such as full-width ones, which
        /// the [0-9] of IsInt does not.
        /// </summary>
        static public bool IsDecimal(string value, bool allowNull = true)
        {
            try
            {

                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (!Regex.IsMatch(value, @"^[-+]?\d+(\.\d+)?$"))
                {
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// ASCII letters only; digits, spaces and accented letters fail.
        /// </summary>
        static public bool IsAlpha(string value, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (!Regex.IsMatch(value, @"^[a-zA-Z]+$"))
                {
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// ASCII letters and digits only, at least one char.
        /// </summary>
        static public bool IsAlphaNum(string value, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (!Regex.IsMatch(value, @"^[0-9a-zA-Z]+$"))
                {
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Printable ASCII from space to tilde, so spaces pass and any control or non-ASCII char
        /// fails.
        /// </summary>
        static public bool IsAlphaNumSymbol(string value, bool allowNull = true)
        {
            try
            {

                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (!Regex.IsMatch(value, @"^[\x20-\x7E]+$"))
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Returns false only when the Shift_JIS byte count is exactly twice the char count, that
        /// is, when every char is double-byte. A mixed string such as "Aあ" gives 3 bytes against 4
        /// and passes.
        /// </summary>
        static public bool IsHalfWidth(string value, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                // With allowNull false, null and text of only spaces stop here as false.
                if (NsConvert.toString(value) == "")
                {
                    return false;
                }
                if (Encoding.GetEncoding("Shift_JIS").GetByteCount(value) == value.Length * 2)
                {
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Only chars from U+FF61 to U+FF9F, the half-width katakana block, pass.
        /// </summary>
        static public bool IsHalfWidthKana(string value, bool allowNull = true)
        {
            try
            {
                if (allowNull && !IsInput((NsConvert.toString(value))))
                {
                    return true;
                }
                if (!Regex.IsMatch(value, @"^[｡-ﾟ]+$"))
                {
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// After IsWide confirms every char is double-byte, each char is encoded alone to
        /// Shift_JIS. A char is accepted only if its lead byte is 0x83 with a trail byte from 0x40
        /// to 0x96, or if it is one of the three 0x81 pairs listed. The loop stops at the first
        /// other char and returns false.
        /// </summary>
        static public bool IsFullWidthKana(string value, bool allowNull = true)
        {
            bool bRt = false;
            try
            {
                if (allowNull && (!IsInput((NsConvert.toString(value)))))
                {
                    return true;
                }
                //全角チェック
                if (!IsWide(value))
                {
                    return false;
                }

                byte[] bSjis = Encoding.GetEncoding("shift_jis").GetBytes(value);

                foreach (char c in value)
                {
                    // Reset for each char so that the result reflects only the char that ended the
                    // loop.
                    bRt = false;

                    byte[] b = System.Text.Encoding.GetEncoding("shift_jis").GetBytes(c.ToString());

                    if (b.Length != 2)
                    {
                        return false;
                    }

                    byte b1 = b[0];
                    byte b2 = b[1];

                    //ｱｲｳｴｵ 
                    if (b1 >= 0x83 && b1 <= 0x83 && b2 >= 0x40 && b2 <= 0x96)
                    {
                        bRt = true;
                    }
                    if ((b1 == 0x81 && b2 == 0x40) ||
                        (b1 == 0x81 && b2 == 0x5B) ||
                        (b1 == 0x81 && b2 == 0x7C))
                    {
                        bRt = true;
                    }
                    if (!bRt)
                    {
                        break;
                    }
                }

                // An empty value with allowNull false passes IsWide, which runs with its default
                // allowNull true, but it skips the loop, so bRt keeps its initial false.
                return bRt;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// True only when every char encodes to two Shift_JIS bytes; "ＡＢ" gives 4 bytes for 2 chars
        /// and passes, while a single half-width char anywhere breaks the equality.
        /// </summary>
        static public bool IsWide(string target, bool allowNull = true)
        {
            try
            {
                if (allowNull && (!IsInput((NsConvert.toString(target)))))
                {
                    return true;
                }

                if (NsConvert.toString(target) == "")
                {
                    return false;
                }

                if (Encoding.GetEncoding("Shift_JIS").GetByteCount(target) != target.Length * 2)
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Needs at least 12 chars counting the hyphens, and exactly three groups of ASCII digits.
        /// "00-0000-0000" passes, while "00-000-0000" (11 chars) and the same digits without
        /// hyphens fail.
        /// </summary>
        static public bool IsTelNo(string target, bool allowNull = true)
        {
            try
            {
                if (allowNull && (!IsInput((NsConvert.toString(target)))))
                {
                    return true;
                }
                if (target.Length < 12)
                {
                    return false;
                }

                if (!Regex.IsMatch(target, @"^[0-9]+-[0-9]+-[0-9]+$"))
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        static public bool IsURL(string target, bool allowNull = true)
        {
            try
            {
                if (allowNull && (!IsInput((NsConvert.toString(target)))))
                {
                    return true;
                }

                if (!Regex.IsMatch(target, @"^(http|https):\/\/.+$"))
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Every char must be in the Unicode Hiragana block U+3040 to U+309F, so the katakana long
        /// vowel mark and spaces fail.
        /// </summary>
        static public bool IsHiragana(string target, bool allowNull = true)
        {
            try
            {
                if (allowNull && (!IsInput((NsConvert.toString(target)))))
                {
                    return true;
                }
                if (!Regex.IsMatch(target, @"^[\u3040-\u309F]+$"))
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Delegates to IsAlphaNumSymbol, so any printable ASCII, spaces included, is allowed; no
        /// length or character-mix rule is applied here.
        /// </summary>
        public static bool IsPassword(string target, bool allowNull = true)
        {
            try
            {
                if (allowNull && (!IsInput((NsConvert.toString(target)))))
                {
                    return true;
                }

                //パスワードは、
                //半角英字、半角数字、半角記号
                if (!IsAlphaNumSymbol(target))
                {
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Converts through NsConvert.toDateTime with "D", which maps null, unparseable and
        /// out-of-range input to 1800-01-01. That value matches the lower bound and so gives false,
        /// as do both boundary days.
        /// </summary>
        static public bool IsDBDate(object target)
        {
            if (NsConvert.toDateTime(target, "D").ToString("yyyyMMdd").CompareTo("18000101") <= 0 || NsConvert.toDateTime(target, "D").ToString("yyyyMMdd").CompareTo("20991231") >= 0)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Compares full DateTime values against bounds at midnight, both exclusive, so the time of
        /// day counts. 1800-01-01 at noon passes, while any time on 2099-12-31 after midnight
        /// fails, unlike the day-based string check of IsDateSh.
        /// </summary>
        static public bool IsDBDate(DateTime target)
        {
            DateTime dt1 = new DateTime(1800, 1, 1);
            DateTime dt2 = new DateTime(2099, 12, 31);
            return target > dt1 && target < dt2;

        }


    }
}
