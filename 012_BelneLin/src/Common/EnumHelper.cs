using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace BelneLin.Common
{
    /// <summary>
    /// Small helpers for enums and sequences.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Text of an enum value for people: the description given to the member by a
        /// DescriptionAttribute (localized ones derive from it), else the member name.
        /// </summary>
        public static string Format(Enum value)
        {
            if (value == null) return string.Empty;
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute description = field?.GetCustomAttribute<DescriptionAttribute>(true);
            return !string.IsNullOrEmpty(description?.Description) ? description.Description : value.ToString();
        }

        public static IEnumerable<T> Empty<T>() => Enumerable.Empty<T>();

        public static IEnumerable<T> Enumerate<T>(params T[] items) => items;

        /// <summary>
        /// Two sequences are equal when both are null, or both hold equal items in the same order.
        /// </summary>
        public static bool Equals<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            if (ReferenceEquals(first, second)) return true;
            if (first == null || second == null) return false;
            return first.SequenceEqual(second);
        }
    }
}
