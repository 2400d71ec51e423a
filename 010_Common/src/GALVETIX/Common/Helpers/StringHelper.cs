using System;

namespace GALVETIX.Common.Helpers
{
    public static class StringHelper
    {
        /// <summary>
        /// Splits at every occurrence of the literal separator; a null string gives null, an
        /// empty separator gives the whole string.
        /// </summary>
        public static string[] Split(string str, string separator)
        {
            if (str == null)
                return null;
            if (string.IsNullOrEmpty(separator))
                return new[] { str };
            return str.Split(new[] { separator }, StringSplitOptions.None);
        }
    }
}
