/*
 * Tests Type objects for an implemented interface and for the Nullable generic.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;

namespace BelneLin.Extensions
{
    public static class TypeExtensions
    {
        public static bool OfType<T>(this Type type) => OfType(type, typeof(T));
        /// <summary>
        /// Matches the interface by simple Name only, so any interface with the same name counts
        /// regardless of namespace.
        /// </summary>
        public static bool OfType(this Type type, Type implementType) => type.GetInterface(implementType.Name) != null;
        public static bool IsNullableValueType(this Type type) => type.Name == "Nullable`1";
    }
}
