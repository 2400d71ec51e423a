using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BelneLin.Common
{
    public static class StringHelper
    {
        /// <summary>
        /// Placeholder that PackStr puts in place of '~' inside elements and UnpackStr turns back,
        /// so '~' can serve as the element separator.
        /// </summary>
        private static readonly string InternalSymbolTilde_zamenitel = "InternalSymbolTilde_zamenitel";

        public static string ToUpperFirstSymbol(string inputStr)
        {
            if (string.IsNullOrEmpty(inputStr))
                return inputStr;
            if (inputStr.Length == 1)
                return inputStr.ToUpper();

            string firstSymbol = inputStr.Substring(0, 1);
            string rest = inputStr.Substring(1);
            return firstSymbol.ToUpper() + rest;
        }

        /// <summary>
        /// Cuts source into consecutive pieces of at most substringLength characters; only the last
        /// piece may be shorter. Example: "abcdefg" with 3 gives "abc", "def", "g".
        /// </summary>
        public static List<string> Split(string source, int substringLength)
        {
            var result = new List<string>();
            if (string.IsNullOrEmpty(source))
                return result;
            if (source.Length <= substringLength)
            {
                result.Add(source);
                return result;
            }
            string rest = source;
            // A zero or negative substringLength yields an empty first piece and leaves rest
            // unchanged, so this loop never ends.
            while (!string.IsNullOrEmpty(rest))
            {
                string newElement = GetSubstring(rest, 0, substringLength);
                result.Add(newElement);
                rest = GetSubstring(rest, newElement.Length);
            }
            return result;
        }

        /// <summary>
        /// A length running past the end is clipped to the end of the string. Example: "abcde", 3,
        /// 10 gives "de".
        /// </summary>
        public static string GetSubstring(string str, int startPosition, int length)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            if (startPosition >= str.Length)
                return string.Empty;
            if (startPosition + length >= str.Length)
                return str.Substring(startPosition);
            else
                return str.Substring(startPosition, length);
        }

        public static string GetSubstring(string str, int startPosition)
        {
            if (str == null)
                return null;
            // Passing the whole length as the length always reaches the end, so this returns
            // everything from startPosition on.
            return GetSubstring(str, startPosition, str.Length);
        }

        /// <summary>
        /// Checks for occurance of the string in the array
        /// </summary>
        /// <param name="strings">Array of strings</param>
        /// <param name="key">String for checking</param>
        public static bool ContainsIgnoreCase(string[] strings, string key)
        {
            if (strings == null || key == null)
                return false;
            return Array.Exists(strings, param => param.Equals(key, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Checks for occurance of the string in the array
        /// </summary>
        /// <param name="strings">Array of strings</param>
        /// <param name="key">String for checking</param>
        public static bool ContainsIgnoreCase(List<string> strings, string key)
        {
            if (strings == null || key == null)
                return false;
            return ContainsIgnoreCase(strings.ToArray(), key);
        }

        /// <summary>
        /// Checks occurance of the string as a substring
        /// </summary>
        /// <param name="strings">Array of strings</param>
        /// <param name="key">String for checking</param>
        /// <returns>For example: key="fun" contains in "functional" and "mifunctional"</returns>
        public static bool ContainsSubstringIgnoreCase(string[] strings, string key)
        {
            if (strings == null || key == null)
                return false;
            foreach (string s in strings)
            {
                // Each element is compared upper-cased with the current culture; a null element
                // throws a NullReferenceException.
                if (s.ToUpper().IndexOf(key.ToUpper()) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks occurance of the string as a substring
        /// </summary>
        /// <param name="strings">Array of strings</param>
        /// <param name="key">String for checking</param>
        /// <returns>For example: key="fun" contains in "functional" and "mifunctional"</returns>
        public static bool ContainsSubstringIgnoreCase(List<string> strings, string key)
        {
            if (strings == null || key == null)
                return false;
            return ContainsSubstringIgnoreCase(strings.ToArray(), key);
        }

        /// <summary>
        /// Removes from array a string element
        /// </summary>
        /// <param name="strings">Array of strings</param>
        /// <param name="key">String for removing</param>
        public static string[] RemoveIgnoreCase(string[] strings, string key)
        {
            if (strings == null || key == null)
                return strings;
            var temp = new List<string>();
            foreach (string s in strings)
            {
                // Every element equal to key ignoring case is removed, not only the first.
                if (string.Compare(s, key, StringComparison.OrdinalIgnoreCase) != 0)
                    temp.Add(s);
            }
            return temp.ToArray();
        }

        public static string[] AddElement(string[] strings, string element)
        {
            if (strings == null || element == null)
                return strings;
            var temp = new List<string>();
            temp.AddRange(strings);
            temp.Add(element);
            return temp.ToArray();
        }

		/// <summary>
		/// Split the string ignoring separator into double symbols
		/// </summary>
		/// <param name="str">string</param>
		/// <param name="separator">separator</param>
		public static string[] Split(string str, string separator)
		{
		    // Splits on separator while leaving any '~' already in str inside the elements.
		    // Example: "a~b,c" with "," gives "a~b" and "c".
		    if (str == null)
		        return null;
		    if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(separator))
				return new[] { str };
			if (separator == "~")
				return str.Split(new [] { '~' });
			if (!str.Contains('~'))
				return str.Replace(separator, "~").Split(new [] { '~' });

			// Otherwise the split is done directly on separator, so tildes in str stay inside the elements.
			return str.Split(new [] { separator }, StringSplitOptions.None);
		}

        /// <summary>
        /// Leaves only symbols from range [0..9]
        /// </summary>
        public static string FilterDigitSymbols(string str)
        {
            return FilterSymbols(str, "0123456789");
        }

        /// <summary>
        /// Leaves only symbols from some set
        /// </summary>
        public static string FilterSymbols(string sourceStr, string filterContent)
        {
            if (string.IsNullOrWhiteSpace(sourceStr))
                return string.Empty;
            StringBuilder str = new StringBuilder();
            foreach (char ch in sourceStr)
            {
                if (filterContent.Contains(ch))
                    str.Append(ch);
            }
            return str.ToString();
        }

        /// <summary>
        /// Leaves only symbols from some set
        /// </summary>
        public static string FilterSymbols(string sourceStr, string filterContent, string numberDecimalSeparator)
        {
            if (string.IsNullOrWhiteSpace(sourceStr))
                return string.Empty;
            StringBuilder str = new StringBuilder();
            foreach (char ch in sourceStr)
            {
                // Only the first character of numberDecimalSeparator counts, and an empty
                // separator throws IndexOutOfRangeException.
                if (filterContent.Contains(ch) || ch == numberDecimalSeparator[0])
                {
                    str.Append(ch);
                    if (ch == numberDecimalSeparator[0])
                        numberDecimalSeparator = "0"; // Can be only one separator
                }
            }
            return str.ToString();
        }

        /// <summary>
		/// Packs an array of strings into one with symbol (~)
		/// </summary>
		public static string PackStr(string[] arrStr)
		{
			// Inverse of UnpackStr: every '~' inside an element becomes the placeholder before the
			// elements are joined with '~'. Example: {"a~b","c"} gives "a" + placeholder + "b~c".
			if (arrStr == null || arrStr.Length < 1)
				return string.Empty;

			if (arrStr.Length == 1)
				return arrStr[0].Replace("~", InternalSymbolTilde_zamenitel);

			StringBuilder str = new StringBuilder();
			str.Append(arrStr[0].Replace("~", InternalSymbolTilde_zamenitel));
			for (int i = 1; i < arrStr.Length; i++)
			{
				str.Append("~");
				str.Append(arrStr[i].Replace("~", InternalSymbolTilde_zamenitel));
			}
			return str.ToString();
		}

		/// <summary>
		/// Unpackes all elements from packaged srting. String must contain symbol (~)
		/// </summary>
		public static string[] UnpackStr(string str)
		{
			if (string.IsNullOrEmpty(str))
				return new string[0];
			// This Split overload with "~" cuts on every tilde, which after PackStr are only
			// separators.
			string[] res = Split(str, "~");
			if (res == null || res.Length < 1)
				return new string[0];
			for (int i = 0; i < res.Length; i++)
				res[i] = res[i].Replace(InternalSymbolTilde_zamenitel, "~");
			return res;
		}

        #region Additional Functions
        public static string CutTailIfEqual(string str, string tail)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(tail))
                return str;
            if (str.EndsWith(tail))
                return str.Substring(0, str.Length - tail.Length);
            return str;
        }

        public static string GetLastSymbols(string str, int lastSymbols)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;
            if (lastSymbols >= str.Length)
                return str;
            // Keeps the last lastSymbols characters; when lastSymbols covers the whole length the
            // string comes back as it is. Example: "abcdef", 2 gives "ef".
            return GetSubstring(str, str.Length - lastSymbols, lastSymbols);
        }

        public static string CutHeadIfEqual(string str, string head)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(head))
                return str;
            if (str.StartsWith(head))
                return str.Substring(head.Length);
            return str;
        }

        /// <summary>
        /// Changes single char on defined position in string.
        /// </summary>
        /// <param name="sourceStr">source string</param>
        /// <param name="ch">target symbol</param>
        /// <param name="position">position, starting from 0</param>
        public static string ChangeCharacter(string sourceStr, string ch, int position)
        {
            if (sourceStr == null || ch == null)
                return sourceStr;
            if (position < 0 || position >= sourceStr.Length)
                return sourceStr;

            char[] buff = sourceStr.ToCharArray();
            // Only the first character of ch is used; an empty ch throws IndexOutOfRangeException.
            buff[position] = ch[0];
            StringBuilder str = new StringBuilder();
            str.Append(buff);
            return str.ToString();
        }

        /// <summary>
        /// Prepares text of message on base exception.
        /// </summary>
        /// <param name="ex">exception</param>
        public static string PrepareExceptionTextPreliminary(Exception ex)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine();
            stringBuilder.AppendLine(@"------------ StackTrace ------------ ");
            stringBuilder.AppendLine(ex.StackTrace);
            // Walks the whole InnerException chain, adding each message and stack trace; the outer
            // message is left out here and added by PrepareExceptionText.
            for (Exception exInner = ex.InnerException; exInner != null; exInner = exInner.InnerException)
            {
                stringBuilder.AppendLine(@"------------ Inner Exception ------------ ");
                stringBuilder.AppendLine(exInner.Message);
                stringBuilder.AppendLine(exInner.StackTrace);
            }
            stringBuilder.AppendLine(@"------------ End ------------ ");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Prepares text of message on base exception.
        /// </summary>
        /// <param name="ex">exception</param>
        public static string PrepareExceptionText(Exception ex)
        {
            return ex.Message + PrepareExceptionTextPreliminary(ex);
        }
        #endregion //Additional Functions
    }
}
