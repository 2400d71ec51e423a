/*
 * Wraps a reflection MemberInfo so that attribute lookups and value reads and writes go through
 * shared helpers. Every attribute lookup, whether static on a raw MemberInfo or on an instance's
 * wrapped member, passes through one static memoized delegate. Value access is handed to the
 * extension methods on the wrapped member.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using BelneLin.Extensions;

namespace BelneLin.Reflection;

public sealed class FastMemberInfo
{
    /// <summary>
    /// Created once when the class is initialised and shared by every instance; the generic
    /// overloads pass typeof(TAttribute) as its second argument.
    /// </summary>
    private static readonly Func<MemberInfo, Type, Attribute> memoGetCustomAttribute = Memoizer.Memoize<MemberInfo, Type, Attribute>(Core.GetCustomAttribute);

    /// <summary>
    /// Set only in the constructor; Name and MemberType read straight through to it.
    /// </summary>
    public MemberInfo SlowType { get; }

    public string Name => SlowType.Name;
    public MemberTypes MemberType => SlowType.MemberType;

    public FastMemberInfo(MemberInfo slowType)
    {
        SlowType = slowType;
    }

    public static Attribute GetCustomAttribute(MemberInfo memberInfo, Type attributeType) => 
            memoGetCustomAttribute(memberInfo, attributeType);

    /// <summary>
    /// A null lookup result casts to null rather than throwing.
    /// </summary>
    public static TAttribute GetCustomAttribute<TAttribute>(MemberInfo memberInfo)
    where TAttribute : Attribute =>
            (TAttribute)memoGetCustomAttribute(memberInfo, typeof(TAttribute));

    public Attribute GetCustomAttribute(Type attributeType) =>
            memoGetCustomAttribute(SlowType, attributeType);

    public TAttribute GetCustomAttribute<TAttribute>()
    where TAttribute : Attribute =>
            (TAttribute)memoGetCustomAttribute(SlowType, typeof(TAttribute));

    /// <summary>
    /// SetValue and GetFastValue are extension methods from BelneLin.Extensions, not reflection's
    /// own members.
    /// </summary>
    public void SetValue(object instance, object value) => SlowType.SetValue(instance, value);

    public object GetValue(object instance) => SlowType.GetFastValue(instance);

    private static class Core
    {
        public static ReadOnlyCollection<Attribute> GetCustomAttributes(MemberInfo memberInfo, Type attributeType) =>
                memberInfo.GetCustomAttributes(attributeType).ToList().AsReadOnly();

        /// <summary>
        /// CustomAttributeExtensions returns null when the member has no such attribute and throws
        /// AmbiguousMatchException when it carries more than one.
        /// </summary>
        public static Attribute GetCustomAttribute(MemberInfo memberInfo, Type attributeType) =>
                memberInfo.GetCustomAttribute(attributeType);
    }
}
