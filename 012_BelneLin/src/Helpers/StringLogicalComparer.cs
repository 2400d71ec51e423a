using System;

namespace BelneLin.Helpers
{
    public static class StringLogicalComparer
    {
        #region Compare

        /// <summary>
        /// Compares two strings and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        /// <param name="s1">The first string to compare.</param>
        /// <param name="s2">The second string to compare.</param>
        /// <returns>&lt; 0 if s1 &lt; s2; = if s1 = s2; &gt; 0 if s1 &gt; s2</returns>
        public static int Compare(string s1, string s2)
        {
            //check for nulls
            if (s1 == null && s2 == null)
            {
                return 0;
            }

            if (s1 == null)
            {
                return -1;
            }

            if (s2 == null)
            {
                return 1;
            }

            //handle empty strings
            if (s1.Equals(string.Empty) && s2.Equals(string.Empty))
            {
                return 0;
            }

            if (s1.Equals(string.Empty))
            {
                return -1;
            }

            if (s2.Equals(string.Empty))
            {
                return 1;
            }

            //a string starting with a letter or a digit goes after one that does not
            bool isThisFirstLetterOrDigit = char.IsLetterOrDigit(s1, 0);
            bool isThatFirstLetterOrDigit = char.IsLetterOrDigit(s2, 0);

            if (isThisFirstLetterOrDigit && !isThatFirstLetterOrDigit)
            {
                return 1;
            }

            if (!isThisFirstLetterOrDigit && isThatFirstLetterOrDigit)
            {
                return -1;
            }

            int thisMarker = 0;
            int thatMarker = 0;

            do
            {
                //get char at the current marker
                char thisCh = s1[thisMarker];
                char thatCh = s2[thatMarker];
                int result = 0;

                //if both chars are not digits, compare as strings
                if (!char.IsDigit(thisCh) && !char.IsDigit(thatCh))
                {
                    //if they are not both letters or both not letters,
                    //just compare ordinal
                    bool isThisLetter = char.IsLetter(thisCh);
                    bool isThatLetter = char.IsLetter(thatCh);

                    if (isThisLetter && isThatLetter || (!isThisLetter && !isThatLetter))
                    {
                        //if both chars are letters or if they are both not letters, compare them...
                        if (isThisLetter)
                        {
                            // Letters are compared case-insensitively by ToLower in the current
                            // culture; other characters are compared by ordinal value.
                            result = char.ToLower(thisCh).CompareTo(char.ToLower(thatCh));
                        }
                        else
                        {
                            result = thisCh.CompareTo(thatCh);
                        }

                        if (result != 0)
                        {
                            return result;
                        }
                    }
                    else
                    {
                        if (!isThisLetter)
                        {
                            //if our char is not a letter and they are, put the letters first
                            return -1;
                        }
                        else
                        {
                            //put the letters first...
                            return 1;
                        }
                    }
                }
                else if (char.IsDigit(thisCh) && char.IsDigit(thatCh))
                {
                    //if both are digits, extract the digits out of the strings and compare them
                    //but don't convert to ints since the maximum string length is likely to be 260
                    //uint64 can be parsed, but the string 999999999999999999999999999999999.999 
                    //will not be parsed due to numeric overflow

                    result = CompareNum(s1, ref thisMarker, s2, ref thatMarker);
                    if (result != 0)
                    {
                        return result;
                    }
                }
                else
                {
                    // When a digit meets a letter, the digit goes first; when a digit meets a
                    // symbol, the symbol goes first.
                    if (char.IsDigit(thisCh))
                    {
                        //if the thatCh is not a digit, put the digits first
                        if (!char.IsLetterOrDigit(s2, thatMarker))
                        {
                            return 1;
                        }

                        //put the digits first..
                        return -1;
                    }
                    else
                    {
                        //put the digits first
                        if (!char.IsLetterOrDigit(s1, thisMarker))
                        {
                            return -1;
                        }

                        //put the digits first..
                        return 1;
                    }
                }

                thisMarker++;
                thatMarker++;

                //if we've parsed to the end of both strings return 0
                if (thisMarker >= s1.Length && thatMarker >= s2.Length)
                {
                    return 0;
                }

                //if we've parsed to the end of this - s1 - return -1
                if (thisMarker >= s1.Length)
                {
                    return -1;
                }

                //if we've parsed to the end of that - s2 - return 1
            } while (thatMarker < s2.Length);
            
            // Reached when s2 ran out first while s1 has characters left, so the longer s1 sorts
            // after.
            return 1;
        }

        #endregion


        #region CompareNum

        // функция корректная только в случае, если числа начинаются с начала строки!!!
        // функция сравнения только для целых чисел!!!

        private static int CompareNum(string s1, ref int i1, string s2, ref int i2)
        {
            (int theiPost, int thei0Post) = ScanNumEnd(s1, i1);
            (int thatiPost, int thati0Post) = ScanNumEnd(s2, i2);

            int i1_ = i1;
            i1 = theiPost - 1;
            int i2_ = i2;
            i2 = thatiPost - 1;

            // Leading zeros are skipped, so the longer significant part is the larger number. For
            // example "12" is less than "100". Length alone decides, so no parse is needed.
            int thisLenSignificative = theiPost - thei0Post;
            int thatLenSignificative = thatiPost - thati0Post;

            if (thisLenSignificative < thatLenSignificative) return -1;
            if (thisLenSignificative > thatLenSignificative) return 1;

            int i, j;
            for (i = thei0Post, j = thati0Post; i <= i1; i++, j++)
            {
                int res = s1[i].CompareTo(s2[j]);
                if (res != 0)
                    return res;
             }
            
            // Equal values with more leading zeros sort first. For example "007" comes before "7".
            int thisLen = theiPost - i1_;
            int thatLen = thatiPost - i2_;

            if (thisLen == thatLen) return 0;
            if (thisLen > thatLen) return -1; 
            return 1; 
        }

        /// <summary>
        /// Сканирование числа в строке
        /// </summary>
        /// <param name="s">строка</param>
        /// <param name="start">начальная позиция</param>
        /// <returns>
        /// позиция после числа
        /// позиция значимого числа
        /// </returns>
        private static (int iPost, int i0Post) ScanNumEnd(string s, int start)
        {
            int i0Post = start;
            int i = start;
            
            bool isSignificant = true;
            // The first position is always a digit when this is called; the loop stops at the end
            // of the string or at a non-digit.
            while (char.IsDigit(s, i))
            {
                if (isSignificant && s[i].Equals('0'))
                {
                    i0Post++;
                }
                else
                {
                    isSignificant = false;
                }
                i++;
                if (i >= s.Length)
                    break;
            }

            return (i, i0Post);
        }

        #endregion
    }
}
