/*
 * Wraps a PropertyInfo so callers read its name, type, attributes and value through one object.
 * Attribute lookups on any member go through one static delegate that Memoizer.ConcurrentMemoize
 * builds around Core.GetCustomAttribute, and the static and instance overloads share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using BelneLin.Extensions;

namespace BelneLin.Reflection
{
	public sealed class FastPropertyInfo
	{
		public PropertyInfo SlowType { get; }

		public string Name => SlowType.Name;

		/// <summary>
		/// Computed on each access by handing the property's type to FastType.GetOrCreateFastType;
		/// it is not stored.
		/// </summary>
		public FastType PropertyType => FastType.GetOrCreateFastType(SlowType.PropertyType);

		public MethodInfo SetMethod => SlowType.SetMethod;

		public FastPropertyInfo(PropertyInfo slowType)
		{
			SlowType = slowType;
		}

		private static readonly Func<MemberInfo, Type, Attribute> memoGetCustomAttribute = Memoizer.ConcurrentMemoize<MemberInfo, Type, Attribute>(Core.GetCustomAttribute);
		public static Attribute GetCustomAttribute(MemberInfo memberInfo, Type attributeType)
		{
			return memoGetCustomAttribute(memberInfo, attributeType);
		}

		public static TAttribute GetCustomAttribute<TAttribute>(MemberInfo memberInfo) where TAttribute : Attribute
		{
			// The cast yields null when no attribute is found, while MemberInfo.GetCustomAttribute
			// throws AmbiguousMatchException when the member carries more than one match.
			return (TAttribute)memoGetCustomAttribute(memberInfo, typeof(TAttribute));
		}

		public Attribute GetCustomAttribute(Type attributeType)
		{
			return memoGetCustomAttribute(SlowType, attributeType);
		}

		public TAttribute GetCustomAttribute<TAttribute>() where TAttribute : Attribute
		{
			return (TAttribute)memoGetCustomAttribute(SlowType, typeof(TAttribute));
		}

		public void SetValue(object instance, object value)
		{
			// Writes go through plain PropertyInfo.SetValue, while reads below go through the
			// GetFastValue extension.
			SlowType.SetValue(instance, value);
		}

		public object GetValue(object instance)
		{
			return SlowType.GetFastValue(instance);
		}

		private static class Core
		{
			public static ReadOnlyCollection<Attribute> GetCustomAttributes(MemberInfo memberInfo, Type attributeType)
			{
				return memberInfo.GetCustomAttributes(attributeType).ToList().AsReadOnly();
			}

			public static Attribute GetCustomAttribute(MemberInfo memberInfo, Type attributeType)
			{
				return memberInfo.GetCustomAttribute(attributeType);
			}
		}
	}
}
