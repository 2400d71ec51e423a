using System;
using System.Collections;

namespace BelneLin.Helpers
{
    /// <summary>
    /// Conversions called from code that DataRecordMapper emits.
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>An ArrayList holding the items of the array.</summary>
        public static ArrayList ToArray(Array array)
        {
            return array == null ? null : new ArrayList(array);
        }
    }
}
