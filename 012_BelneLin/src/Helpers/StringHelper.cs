/*
 * Static string utilities for first-letter casing, fixed-length chunking, bounds-tolerant
 * substrings, case-insensitive lookups in string arrays, character filtering, head and tail
 * trimming, exception text for logs, hex text of compressed UTF-8 bytes and lenient number
 * parsing. Many methods hand back the input, an empty string or an empty collection on null or
 * empty arguments instead of throwing. PackStr and UnpackStr work as a pair built on the '~'-aware
 * Split. PackStr hides every '~' inside an element behind a marker word before joining with '~',
 * and UnpackStr splits on '~' and then restores the marker.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BelneLin.Common;
using BelneLin.Common.Delegates;

namespace BelneLin.Helpers
{
 
    public static class StringHelper
    {
        #region symbols

        /// <summary>
        ///  Преобразует первый символ строки в верхний регистр
        /// </summary>
        /// <param name="inputStr">исходная строка</param>
        /// <returns></returns>
        public static string ToUpperFirstSymbol(string inputStr)
        {
            if (string.IsNullOrEmpty(inputStr)) return inputStr;

            if (inputStr.Length == 1) return inputStr.ToUpper();

            // Only the first character is upper-cased, using the current culture, and the rest is
            // appended unchanged, so "aBC" becomes "ABC" and "hello" becomes "Hello".
            string firstChar = inputStr.Substring(0, 1);
            string str = inputStr.Substring(1);
            return firstChar.ToUpper() + str;
        }

        #endregion

        #region SubString

        /// <summary>
        /// Разбить строку при каждом достижении определенной длины, 
        /// если строка короче, чем длина то будет возврашена одна подстрока
        /// </summary>
        public static List<string> Split(string source, int substringLength)
        {
            // Null or empty input yields an empty list, and input no longer than substringLength
            // yields a single element.
            List<string> list = new List<string>();

            if (String.IsNullOrEmpty(source))
            {
                return list; 
            }
            if (source.Length <= substringLength)
            {
                list.Add(source);
                return list;
            }

            string word = source;
            // Each pass cuts up to substringLength characters from the front and continues with
            // the remainder, so "abcdefg" in lengths of 3 gives "abc", "def", "g"; the last piece
            // may be shorter.
            while (!String.IsNullOrEmpty(word))
            {
                string currentWord = GetSubstring(word, 0, substringLength);
                list.Add(currentWord);

               word = GetSubstring(word, currentWord.Length);
            }

            return list;
         }

        /// <summary>
        /// Tolerates positions and lengths past the end: null or empty input is returned as it is,
        /// a start at or beyond the end gives an empty string, and a range reaching the end gives
        /// the tail, so ("hello", 3, 10) returns "lo" where String.Substring would throw.
        /// </summary>
        public static string GetSubstring(string str, int startPosition, int length)
        {
            if (String.IsNullOrEmpty(str))
            {
                return str; 
            }
            if (startPosition >= str.Length)
            {
                return String.Empty; 
            }
            if (startPosition + length >= str.Length)
            {
                return str.Substring(startPosition);
            }


            return str.Substring(startPosition, length);
        }

        /// <summary>
        /// Passing the full length as the count always reaches the end for any non-negative start,
        /// so this returns the tail from startPosition, or null for null.
        /// </summary>
        public static string GetSubstring(string str, int startPosition)
        {
            if (str == null) return null;
            return GetSubstring(str, startPosition, str.Length);
        }

        #endregion

        #region массивы строк

        /// <summary>
        /// Tests whole-string equality under the current culture, ignoring case; a null array or
        /// key gives false.
        /// </summary>
        public static bool  ContainsIgnoreCase(string[] strings, string key)
        {
            if (strings == null || key == null)
            {
                return false;
            }

            return Array.Exists(strings, (param) => param.Equals(key, StringComparison.CurrentCultureIgnoreCase));   
        }

        /// <summary>
        /// Copies the list to an array and uses the array overload, so the same rules apply.
        /// </summary>
        public static bool ContainsIgnoreCase(List<string> strings, string key)
        {
            if (strings == null || key == null)
            {
                return false;
            }

            return ContainsIgnoreCase(strings.ToArray(), key);
        }

        /// <summary>
        /// Tests for a substring rather than equality: each element and the key are upper-cased
        /// with the current culture and searched with IndexOf, so the key "ell" finds "HELLO".
        /// </summary>
        public static bool ContainsSubstringIgnoreCase(string[] strings, string key)
        {
            if (strings == null || key == null)
            {
                return false;
            }

            foreach (string s in strings)
            {
                if (s.ToUpper().IndexOf(key.ToUpper())  >= 0) return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same list-to-array delegation as the list overload of ContainsIgnoreCase.
        /// </summary>
        public static bool ContainsSubstringIgnoreCase(List<string> strings, string key)
        {
            if (strings == null || key == null)
            {
                return false;
            }

            return ContainsSubstringIgnoreCase(strings.ToArray(), key);
        }

        /// <summary>
        /// Returns a new array without any element equal to key by ordinal case-insensitive
        /// comparison, unlike the current-culture comparison of ContainsIgnoreCase. A null array or
        /// key returns the original reference untouched.
        /// </summary>
        public static string[] RemoveIgnoreCase(string[] strings, string key)
        {
            if (strings == null || key == null)
            {
                return strings;
            }

            List<string> tmp = new List<string>();

            foreach (string s in strings)
            {
                if (string.Compare(s, key, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    tmp.Add(s);
                }
            }

            return tmp.ToArray();
        }

        /// <summary>
        /// Returns a new array one element longer, with element at the end. The passed array is not
        /// changed, and a null array or element returns it as passed.
        /// </summary>
        public static string[] AddElement(string[] strings, string element)
        {
          if (strings == null || element == null)
          {
              return strings;
          }

          List<string> tmp = new List<string>();
          tmp.AddRange(strings);
          tmp.Add(element);

          return tmp.ToArray();
        }

        #endregion

        #region Split

        /// <summary>
        /// Разобрать при помощи заданного сепаратора (всегда идет успешно) 
        /// </summary>
        /// <param name="str">конвертируемая строка</param>
        /// <param name="separator">сепаратор</param>
        public static string[] Split(string str, string separator)
        {
            // Null gives null, and an empty string or separator gives a one-element array holding
            // str, so any non-null input yields at least one element.
            if (str == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(separator))
            {
                return new[] { str };
            }

            if (separator == "~")
            {
                return str.Split('~');
            }

            // The split goes through '~'. When the input already contains '~', the split is done
            // directly on the separator.
            if (!str.Contains('~'))
            {
                // For example, "a, b" with separator ", " becomes "a~b" and then ["a", "b"]. A
                // separator of any length works because Replace handles whole substrings.
                return str.Replace(separator, "~").Split('~');
            }

            // Here any '~' stays inside the pieces, so "x~y,z" split on "," gives ["x~y", "z"].
            // StringSplitOptions.None keeps empty pieces, as the other branches do.
            string [] arr = str.Split(new[] { separator }, StringSplitOptions.None);


            if (arr == null)
            {
                return new string[] { str };
            }

            List<string> lst = new List<string>();
            foreach (string oneItem in arr)
            {
                lst.Add(oneItem);
            }


            return lst.ToArray();
        }

        #endregion

        #region Filter symbols

        /// <summary>
        ///  Оставить в строке только цифры
        /// </summary>
        public static string FilterDigitSymbols(string str)
        {
            // Keeps only ASCII digits, so "+7 (123)" becomes "7123"; null or whitespace-only input
            // gives an empty string.
            return FilterSymbols(str, "0123456789");
        }

        /// <summary>
        /// Очистить строку от символов, которые не содержатся в шаблоне
        /// </summary>
        public static string FilterSymbols(string sourceStr, string filterContent)
        {
            // Null or whitespace-only input gives an empty string; otherwise characters listed in
            // filterContent are kept in their original order and all others are dropped.
            if (String.IsNullOrWhiteSpace(sourceStr))
            {
                return String.Empty;
            }

            StringBuilder finalStr = new StringBuilder();
            foreach (char ch in sourceStr)
            {
                if (filterContent.Contains(ch))
                {
                    finalStr.Append(ch);
                }
            }

            return finalStr.ToString();
        }

        /// <summary>
        /// Trims, drops one leading '+', then removes every space character: " +7 123 45 " becomes
        /// "+7 123 45", then "7 123 45" and finally "712345". Only ' ' is removed from inside the
        /// string, so tabs stay.
        /// </summary>
        public static string FilterPlusAndWhiteSpace(string sourceStr)
        {
            if (String.IsNullOrWhiteSpace(sourceStr))
            {
                return String.Empty;
            }

            sourceStr = sourceStr.Trim();
            sourceStr = CutHeadIfEqual(sourceStr, "+");
            sourceStr = sourceStr.Replace(" ", String.Empty);

            return sourceStr;
        }

        /// <summary>
        /// Фильтр букв и разрешенных символов
        /// </summary>
        /// <param name="sourceStr">строка</param>
        /// <param name="filterContent">буквы и разрешенные символы</param>
        public static string FilterSymbols(string sourceStr, string filterContent, string numberDecimalSeparator)
        {
            // Works like the two-argument overload, but also keeps the first character of
            // numberDecimalSeparator, which must not be empty because its first character is read.
            if (String.IsNullOrWhiteSpace(sourceStr))
            {
                return String.Empty;
            }

            StringBuilder finalStr = new StringBuilder();
            foreach (char ch in sourceStr)
            {
                if (filterContent.Contains(ch) ||  ch == numberDecimalSeparator[0])
                {
                    finalStr.Append(ch);

                    // After the first separator is kept, the separator becomes "0", so later
                    // separators are dropped: with digits as the filter and ",", the input "1,2,3"
                    // gives "1,23".
                    if (ch == numberDecimalSeparator[0])
                    {
                          numberDecimalSeparator = "0";  // убираем этот сепаратор из комналов фильтра, чтобы не допустить повторения
                    }
                }
            }

            return finalStr.ToString();
        }

        #endregion

        #region cut symbols

        /// <summary>
        /// Removes one trailing occurrence only, so ("aa", "a") gives "a", and EndsWith here is the
        /// current-culture overload. Null or empty arguments return str unchanged.
        /// </summary>
        public static string CutTailIfEqual(string str, string tail)
        {
            if (String.IsNullOrEmpty(str) || String.IsNullOrEmpty(tail))
            {
                return str; 
            }

            if (str.EndsWith(tail))
            {
                int count1 = str.Length - tail.Length;
                return str.Substring(0, count1);
            }

            return str;   
        }


        /// <summary>
        /// Does for the start of the string what CutTailIfEqual does for the end.
        /// FilterPlusAndWhiteSpace and Strip rely on it removing exactly one occurrence.
        /// </summary>
        public static string CutHeadIfEqual(string str, string head)
        {
            if (String.IsNullOrEmpty(str) || String.IsNullOrEmpty(head))
            {
                return str; 
            }

            if (str.StartsWith(head))
            {
                return str.Substring(head.Length);
            }

            return str;   
        }


        public static string Strip(string str, char ch)
        {
            return Strip(str, ch.ToString());
        }

        public static string Strip(string str, string startAndFinalPart)
        {
            if (String.IsNullOrEmpty(str))
            {
                return str; 
            }

            // Requiring twice the part's length keeps the head and tail from overlapping: a single
            // quote character stripped of '"' is returned as it is, while two quote characters
            // become an empty string.
            if (str.Length < (startAndFinalPart.Length *2))
            {
                return str; 
            }

            // The part is removed only when it is present at both ends: Strip("*abc*", '*') gives
            // "abc", but "*abc" comes back unchanged.
            if (str.StartsWith(startAndFinalPart) && str.EndsWith(startAndFinalPart))
            {
                str = CutHeadIfEqual(str, startAndFinalPart);
                str = CutTailIfEqual(str, startAndFinalPart);
                return str;
            }

            return str;   
        }

        /// <summary>
        /// Null or empty input gives an empty string, not null. A count at or above the length
        /// returns the whole string, and otherwise the tail is returned, so ("123456", 4) gives
        /// "3456".
        /// </summary>
        public static string GetLastSymbols(string str, int lastSymbols)
        {
            if (String.IsNullOrEmpty(str))
            {
                return String.Empty; 
            }

            if (lastSymbols >= str.Length)
            {
                return str;
            }

            return GetSubstring(str, str.Length - lastSymbols, lastSymbols);
        }


        #endregion

        #region ChangeCharacte

        /// <summary>
        /// Изменение значения символа по заданному индексу 
        /// </summary>
        /// <param name="sourceStr">строка для изменения</param>
        /// <param name="ch">новый символ</param>
        /// <param name="position">позиция для изменения</param>
        public static string ChangeCharacter(string sourceStr, string ch, int position)
        {
            // Null arguments and positions outside the string return sourceStr unchanged. Only the
            // first character of ch is used, so ("abc", "XY", 1) gives "aXc".
            if (sourceStr == null || ch == null)
            {
                return sourceStr;
            }

            if (position < 0 || position >= sourceStr.Length)
            {
                return sourceStr;
            }

            char[] charArrayStr = sourceStr.ToCharArray();
            charArrayStr[position] = ch[0];
            StringBuilder sb = new StringBuilder();
            
            sb.Append(charArrayStr);
            return sb.ToString();
        }

        #endregion

        #region exception text

        /// <summary>
        /// Подготовить (предварительный этап) текст исключения для логгирования (св-во Message не включается)
        /// </summary>
        /// <param name="ex">экземпляр исключения</param>
        /// <returns>подготовленный текст исключения для логирования</returns>
        public static string PrepareExceptionTextPreliminary(Exception ex)
        {
            StringBuilder sb = new StringBuilder();

            // The leading empty line lets PrepareExceptionText put Message on its own line before
            // the stack trace. Inner exceptions are then walked from outermost to innermost, each
            // with its message and stack trace, and an End marker closes the text.
            sb.AppendLine();

            sb.AppendLine("------------ StackTrace ------------ ");
            sb.AppendLine(ex.StackTrace);


            for (Exception iex = ex.InnerException; iex != null; iex = iex.InnerException)
            {
                sb.AppendLine("------------ Inner Exception ------------ ");
                sb.AppendLine(iex.Message);
                sb.AppendLine(iex.StackTrace);
            }

            sb.AppendLine("------------ End ------------ ");

            return sb.ToString();
        }

        /// <summary>
        /// Подготовить текст исключения для логгирования (полный)
        /// </summary>
        /// <param name="ex">экземпляр исключения</param>
        /// <returns>подготовленный текст исключения для логирования</returns>
        public static string PrepareExceptionText(Exception ex)
        {
            return ex.Message + PrepareExceptionTextPreliminary(ex);
        }

        #endregion

        #region pack

        /// <summary>
        /// The marker word takes the place of '~' inside packed elements, which keeps '~' free as
        /// the separator.
        /// </summary>
        private static readonly string InternalSymbolTilde_zamenitel = "InternalSymbolTilde_zamenitel";

        public static string PackStr(string[] arrStr)
        {
            // A null or empty array gives an empty string. An array with one empty string packs to
            // the same empty string, and UnpackStr turns both into an empty array.
            if (arrStr == null || arrStr.Length < 1)
            {
                return string.Empty;
            }

            if (arrStr.Length == 1)
            {
                return arrStr[0].Replace("~", InternalSymbolTilde_zamenitel);
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(arrStr[0].Replace("~", InternalSymbolTilde_zamenitel));

            for (int i = 1; i < arrStr.Length; i++)
            {
                // Each later element is preceded by '~' after its own '~' characters are replaced:
                // ["a", "b~c"] packs to "a~b" followed by the marker and "c", which UnpackStr
                // splits back into the two elements.
                string oneS = "~";
                sb.Append(oneS);
                oneS = arrStr[i].Replace("~", InternalSymbolTilde_zamenitel); ;
                sb.Append(oneS);
            }

            return sb.ToString();
        }

        public static string[] UnpackStr(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new string[] { }; 
            }

            // With "~" as the separator, Split takes its direct '~' branch, so each '~' in the
            // packed text separates elements.
            string[] arrStr = Split(str, "~");
            if (arrStr == null || arrStr.Length < 1)
            {
                return new string[] { };  
            }

            for (int i = 0; i < arrStr.Length; i++)
            {
                // Markers are restored to '~' only after splitting, so restored tildes never act
                // as separators.
                arrStr[i] = arrStr[i].Replace(InternalSymbolTilde_zamenitel, "~");
            }


            return arrStr;
        } 
        #endregion
        
        /// <summary>
        /// Перобразовать строку в последличный HEX строки в формате Compress
        /// </summary>
        public static string ConvertToHexStr(string sourceStr)
        {
            // Encodes the text as UTF-8, compresses it with BinaryHelper.Compress and writes the
            // bytes as hex with BinaryHelper.ByteArrayToHexStr; ConvertFromHexStr undoes these
            // steps in reverse order. Null or empty input gives an empty string.
            if (string.IsNullOrEmpty(sourceStr))
            {
                return string.Empty;
            }

            return BinaryHelper.ByteArrayToHexStr(BinaryHelper.Compress(Encoding.UTF8.GetBytes(sourceStr)));
        }

        /// <summary>
        /// Перобразовать последличный HEX строки в формате Compress в строку
        /// </summary>
        public static string ConvertFromHexStr(string sourceHexStr)
        {
            if (string.IsNullOrEmpty(sourceHexStr))
            {
                return string.Empty;
            }

            // Hex is turned back into bytes before decompressing, the reverse of ConvertToHexStr,
            // and the resulting bytes are read as UTF-8.
            byte[] arr = BinaryHelper.Decompress(BinaryHelper.HexStrToByteArray(sourceHexStr));
            return System.Text.Encoding.UTF8.GetString(arr);
        }

        #region ConvertToDouble

        /// <summary>
        /// Both ',' and '.' are first turned into the current culture's decimal separator, then
        /// only digits and the first such separator are kept before parsing with the current
        /// culture. With '.' as the separator, "1,234.5" becomes "1.234.5", then "1.2345", and
        /// parses as 1.2345. A minus sign is dropped, so "-5" gives 5.
        /// </summary>
        public static double ConvertToDouble(string value, double defaultValue)
        {
            // выполняем предварительное преобразование
            string value1 = StringHelper.FilterSymbols(value.Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator),
                "0123456789", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            double finalValue = defaultValue;
            // Text with nothing parseable left, such as an empty result from filtering, fails
            // TryParse and yields defaultValue.
            if (double.TryParse(value1, out finalValue))
            {
                return finalValue; 
            }

            return defaultValue; 
        }
        #endregion


        /// <summary>
        /// Remove Blank Lines
        /// </summary>
        public static string RemoveEmptyLines(string lines)
        {
            // With Multiline, the first alternative deletes whitespace-only lines together with
            // their '\n', and the second deletes every '\r' anywhere. The result separates lines
            // with '\n' alone and loses trailing whitespace, so "a\r\n\r\nb\r\n" becomes "a\nb".
            return Regex.Replace(lines, @"^\s*$\n|\r", "", RegexOptions.Multiline).TrimEnd();
        }

        /// <summary>
        /// Null, empty or whitespace-only text gives false. Otherwise every character must be an
        /// ASCII digit, so "0123" passes while "12a" and "1 2" fail.
        /// </summary>
        public static bool IsOnlyDigitSymbols(string str)
        {
            if (string.IsNullOrWhiteSpace(str)) return false;

            foreach (char c in str)
            {
                if (!isDigitSymbol(c))  return false;
            }

            return true;
        }

        /// <summary>
        /// Only '0' through '9' count, unlike char.IsDigit, which also accepts other Unicode
        /// decimal digits.
        /// </summary>
        private static bool isDigitSymbol(char ch)
        {
            return ch == '0' || ch == '1' || ch == '2' || ch == '3' || ch == '4' || ch == '5' || ch == '6' || ch == '7' || ch == '8' || ch == '9';
        }
    }
}
