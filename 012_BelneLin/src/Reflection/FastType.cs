/*
 * Wraps a System.Type and answers reflection queries about it, such as properties, attributes,
 * members, generic arguments and nullability. Those queries run through static delegates that
 * Memoizer.ConcurrentMemoize builds around a private Core method or an Internal helper. Most come
 * as a static overload taking a Type and an instance overload passing SlowType, and both reach the
 * same delegate with the same arguments. Instances come only from GetOrCreateFastType, which
 * returns null for a null Type, and the GetFastType extensions route there too. Results naming
 * other types, such as BaseType or generic arguments, are wrapped again through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using BelneLin.Extensions;

namespace BelneLin.Reflection
{
	public sealed class FastType
	{
		/// <summary>
		/// Reached only through GetOrCreateFastType, which handles a null Type itself and never
		/// passes it here.
		/// </summary>
		private static readonly Func<Type, FastType> memoGetOrCreateFastType = Memoizer.ConcurrentMemoize<Type, FastType>(InternalGetOrCreateFastType);
		private static readonly Func<Type, string, BindingFlags, FastPropertyInfo> memoGetProperty = Memoizer.ConcurrentMemoize<Type, string, BindingFlags, FastPropertyInfo>(Core.GetProperty);
		private static readonly Func<Type, BindingFlags, ReadOnlyCollection<FastPropertyInfo>> memoGetProperties = Memoizer.ConcurrentMemoize<Type, BindingFlags, ReadOnlyCollection<FastPropertyInfo>>(Core.GetProperties);
		private static readonly Func<Type, Type, ReadOnlyCollection<Attribute>> memoGetCustomAttributes = Memoizer.ConcurrentMemoize<Type, Type, ReadOnlyCollection<Attribute>>(Core.GetCustomAttributes);
		private static readonly Func<Type, Type, Attribute> memoGetCustomAttribute = Memoizer.ConcurrentMemoize<Type, Type, Attribute>(Core.GetCustomAttribute);
		/// <summary>
		/// Keyed by entity type, attribute type and binding flags; the pairs it returns hold plain
		/// Attribute values, which the generic callers cast to TAttribute.
		/// </summary>
		private static readonly Func<Type, Type, BindingFlags, ReadOnlyCollection<(FastPropertyInfo, Attribute)>> memoGetPropertiesWithCustomAttribute = Memoizer.ConcurrentMemoize<Type, Type, BindingFlags, ReadOnlyCollection<(FastPropertyInfo, Attribute)>>(InternalGetPropertiesWithCustomAttribute);
		private static readonly Func<Type, ReadOnlyCollection<Type>> memoGetGenericArguments = Memoizer.ConcurrentMemoize<Type, ReadOnlyCollection<Type>>(Core.GetGenericArguments);
		/// <summary>
		/// This field and the two nullability fields take a FastType as key, and FastType does not
		/// override Equals, so the keys compare as instances.
		/// </summary>
		private static readonly Func<FastType, FastType> memoFuncFindBaseGenericType = Memoizer.ConcurrentMemoize<FastType, FastType>(InternalGetBaseGenericType);
		private static readonly Func<Type, string, MethodInfo> memoGetMethod = Memoizer.ConcurrentMemoize<Type, string, MethodInfo>(Core.GetMethod);
		private static readonly Func<Type, string, ReadOnlyCollection<FastMemberInfo>> memoGetMember = Memoizer.ConcurrentMemoize<Type, string, ReadOnlyCollection<FastMemberInfo>>(Core.GetMember);
		private static readonly Func<Type, ReadOnlyCollection<FastMemberInfo>> memoGetMembers = Memoizer.ConcurrentMemoize<Type, ReadOnlyCollection<FastMemberInfo>>(Core.GetMembers);
		private static readonly Func<Type, Type, bool> memoIsImplementInterface = Memoizer.ConcurrentMemoize<Type, Type, bool>(Core.IsImplementInterface);
		private static readonly Func<Type, FastType> memoGetGenericTypeDefinition = Memoizer.ConcurrentMemoize<Type, FastType>(Core.GetGenericTypeDefinition);
		private static readonly Func<FastType, bool> memoIsNullable = Memoizer.ConcurrentMemoize<FastType, bool>(Core.InternalIsNullable);
		private static readonly Func<FastType, FastType> memoGetNullableUnderlyingType = Memoizer.ConcurrentMemoize<FastType, FastType>(Core.GetNullableUnderlyingType);

		public Type SlowType { get; }

		public bool IsGenericType => SlowType.IsGenericType;

		public FastType BaseType => GetOrCreateFastType(SlowType.BaseType);

		public bool IsValueType => SlowType.IsValueType;

		public bool IsEnum => SlowType.IsEnum;

		public string Name => SlowType.Name;

		/// <summary>
		/// Checks only the name: int? has the name Nullable`1 and passes, while IsNullable below
		/// compares the generic definition with typeof(Nullable&lt;&gt;).
		/// </summary>
		public bool IsNullableValueType() => SlowType.Name == "Nullable`1";

		public string AssemblyQualifiedName => SlowType.AssemblyQualifiedName;

		private FastType(Type slowType)
		{
			SlowType = slowType;
		}

		private static FastType InternalGetOrCreateFastType(Type baseType)
		{
			return new FastType(baseType);
		}

		/// <summary>
		/// Returning null instead of throwing lets BaseType end at null above object and lets
		/// GetFastType on a null Type give null.
		/// </summary>
		public static FastType GetOrCreateFastType(Type baseType)
		{
			if (baseType == null)
			{
				return null;
			}

			return memoGetOrCreateFastType(baseType);
		}

		public static FastPropertyInfo GetProperty(Type entityType, string name, BindingFlags bindingFlags)
		{
			return memoGetProperty(entityType, name, bindingFlags);
		}

		public FastPropertyInfo GetProperty(string name, BindingFlags bindingFlags)
		{
			return memoGetProperty(SlowType, name, bindingFlags);
		}

		public static ReadOnlyCollection<FastPropertyInfo> GetProperties(Type entityType, BindingFlags bindingFlags)
		{
			return memoGetProperties(entityType, bindingFlags);
		}

		public ReadOnlyCollection<FastPropertyInfo> GetProperties(BindingFlags bindingFlags)
		{
			return memoGetProperties(SlowType, bindingFlags);
		}

		public static ReadOnlyCollection<Attribute> GetCustomAttributes(Type entityType, Type attributeType)
		{
			return memoGetCustomAttributes(entityType, attributeType);
		}

		public static IEnumerable<TAttribute> GetCustomAttributes<TAttribute>(Type entityType) where TAttribute : Attribute
		{
			return memoGetCustomAttributes(entityType, typeof(TAttribute)).Cast<TAttribute>();
		}

		public ReadOnlyCollection<Attribute> GetCustomAttributes(Type attributeType)
		{
			return memoGetCustomAttributes(SlowType, attributeType);
		}

		public IEnumerable<TAttribute> GetCustomAttributes<TAttribute>() where TAttribute : Attribute
		{
			return memoGetCustomAttributes(SlowType, typeof(TAttribute)).Cast<TAttribute>();
		}

		public static Attribute GetCustomAttribute(Type entityType, Type attributeType)
		{
			return memoGetCustomAttribute(entityType, attributeType);
		}

		public static TAttribute GetCustomAttribute<TAttribute>(Type entityType) where TAttribute : Attribute
		{
			return (TAttribute)memoGetCustomAttribute(entityType, typeof(TAttribute));
		}

		public Attribute GetCustomAttribute(Type attributeType)
		{
			return memoGetCustomAttribute(SlowType, attributeType);
		}

		public TAttribute GetCustomAttribute<TAttribute>() where TAttribute : Attribute
		{
			return (TAttribute)memoGetCustomAttribute(SlowType, typeof(TAttribute));
		}

		private static ReadOnlyCollection<(FastPropertyInfo, Attribute)> InternalGetPropertiesWithCustomAttribute(Type entityType, Type attributeType, BindingFlags bindingFlags = BindingFlags.Default)
		{
			// Pairs each property with its attribute of attributeType and drops those without one.
			// With BindingFlags.Default, Type.GetProperties matches nothing, so the list is empty
			// unless Instance or Static plus Public or NonPublic are given.
			return GetProperties(entityType, bindingFlags).Select(prop => (prop, prop.GetCustomAttribute(attributeType))).Where(pair => pair.Item2 != null).ToList().AsReadOnly();
		}

		public static IEnumerable<(FastPropertyInfo, TAttribute)> GetPropertiesWithCustomAttribute<TAttribute>(Type entityType, BindingFlags bindingFlags = BindingFlags.Default) where TAttribute : Attribute
		{
			// Each stored Attribute is cast to TAttribute as the sequence is enumerated; the cast
			// holds because the pairs were filtered by typeof(TAttribute).
			return memoGetPropertiesWithCustomAttribute(entityType, typeof(TAttribute), bindingFlags).Select(i => (i.Item1, (TAttribute)i.Item2));
		}

		public IEnumerable<(FastPropertyInfo, TAttribute)> GetPropertiesWithCustomAttribute<TAttribute>(BindingFlags bindingFlags = BindingFlags.Default) where TAttribute : Attribute
		{
			return memoGetPropertiesWithCustomAttribute(SlowType, typeof(TAttribute), bindingFlags).Select(i => (i.Item1, (TAttribute)i.Item2));
		}

		public static IEnumerable<FastType> GetGenericArguments(Type entityType)
		{
			// Each Type in the list is wrapped during enumeration; for a non-generic type
			// Type.GetGenericArguments gives an empty list.
			return memoGetGenericArguments(entityType).Select(GetOrCreateFastType);
		}

		public IEnumerable<FastType> GetGenericArguments()
		{
			return memoGetGenericArguments(SlowType).Select(GetOrCreateFastType);
		}

		private static FastType InternalGetBaseGenericType(FastType instanceType)
		{
			// Walks up from the type itself until a generic type appears: for class Foo :
			// List<int>, Foo is not generic, so its BaseType List<int> is returned. A generic type
			// returns itself, and a chain that passes object without one yields null.
			var baseType = instanceType;

			while (baseType != null && !baseType.IsGenericType)
				baseType = baseType.BaseType;

			return baseType;
		}

		public FastType FindBaseGenericType()
		{
			return memoFuncFindBaseGenericType(this);
		}

		public static MethodInfo GetMethod(Type entityType, string name)
		{
			return memoGetMethod(entityType, name);
		}

		public MethodInfo GetMethod(string name)
		{
			return memoGetMethod(SlowType, name);
		}

		public static ReadOnlyCollection<FastMemberInfo> GetMember(Type entityType, string name)
		{
			return memoGetMember(entityType, name);
		}

		public static FastMemberInfo GetSingleMemberOrDefault(Type entityType, string name)
		{
			var result = GetMember(entityType, name);
			// Zero matches, or several such as overloaded methods sharing the name, give null;
			// only a unique member is returned.
			if (result.Count != 1)
				return null;

			return result[0];
		}

		public ReadOnlyCollection<FastMemberInfo> GetMember(string name)
		{
			return memoGetMember(SlowType, name);
		}

		public FastMemberInfo GetSingleMemberOrDefault(string name)
		{
			// Uses the static GetMember with SlowType, so it reaches the same delegate as the
			// instance GetMember.
			var result = GetMember(SlowType, name);
			if (result.Count != 1)
				return null;

			return result[0];
		}

		public static ReadOnlyCollection<FastMemberInfo> GetMembers(Type entityType)
		{
			return memoGetMembers(entityType);
		}

		public ReadOnlyCollection<FastMemberInfo> GetMembers()
		{
			return memoGetMembers(SlowType);
		}

		public bool IsImplementInterface<T>()
		{
			return IsImplementInterface(typeof(T));
		}

		public bool IsImplementInterface(Type implementType)
		{
			return memoIsImplementInterface(SlowType, implementType);
		}

		public FastType GetGenericTypeDefinition()
		{
			return memoGetGenericTypeDefinition(SlowType);
		}

		public bool IsNullable()
		{
			return memoIsNullable(this);
		}

		public FastType GetNullableUnderlyingType()
		{
			return memoGetNullableUnderlyingType(this);
		}

		private static class Core
		{
			public static FastPropertyInfo GetProperty(Type entityType, string name, BindingFlags bindingFlags)
			{
				// When no property matches the name and flags, Type.GetProperty returns null and a
				// wrapper holding a null SlowType still comes back; several matches make
				// Type.GetProperty throw AmbiguousMatchException.
				return new FastPropertyInfo(entityType.GetProperty(name, bindingFlags));
			}

			public static ReadOnlyCollection<FastPropertyInfo> GetProperties(Type entityType, BindingFlags bindingFlags)
			{
				return entityType.GetProperties(bindingFlags).Select(i => new FastPropertyInfo(i)).ToList().AsReadOnly();
			}

			public static ReadOnlyCollection<Attribute> GetCustomAttributes(Type entityType, Type attributeType)
			{
				return entityType.GetCustomAttributes(attributeType).ToList().AsReadOnly();
			}

			public static Attribute GetCustomAttribute(Type entityType, Type attributeType)
			{
				return entityType.GetCustomAttribute(attributeType);
			}

			public static ReadOnlyCollection<Type> GetGenericArguments(Type genericType)
			{
				return genericType.GetGenericArguments().ToList().AsReadOnly();
			}

			public static MethodInfo GetMethod(Type entityType, string name)
			{
				// Type.GetMethod(name) searches public methods and throws AmbiguousMatchException
				// when several overloads share the name.
				return entityType.GetMethod(name);
			}

			public static ReadOnlyCollection<FastMemberInfo> GetMember(Type entityType, string name)
			{
				// Type.GetMember(name) and GetMembers() with no flags return public members only,
				// each wrapped in a new FastMemberInfo.
				return entityType.GetMember(name).Select(i => new FastMemberInfo(i)).ToList().AsReadOnly();
			}

			public static ReadOnlyCollection<FastMemberInfo> GetMembers(Type entityType)
			{
				return entityType.GetMembers().Select(i => new FastMemberInfo(i)).ToList().AsReadOnly();
			}

			public static bool IsImplementInterface(Type instanceType, Type implementType)
			{
				// True when the types are equal or when the OfType extension reports true; asking
				// IDisposable about IDisposable passes on the first test.
				return instanceType == implementType || instanceType.OfType(implementType);
			}

			public static FastType GetGenericTypeDefinition(Type instanceType)
			{
				// Type.GetGenericTypeDefinition throws InvalidOperationException for a non-generic
				// type, so callers test IsGenericType first, as InternalIsNullable does.
				return instanceType.GetGenericTypeDefinition().GetFastType();
			}

			public static bool InternalIsNullable(FastType instanceType)
			{
				// The short-circuit keeps GetGenericTypeDefinition off non-generic types: int?
				// gives true, and List<int> passes the first test but fails the comparison.
				return instanceType.IsGenericType && instanceType.GetGenericTypeDefinition().SlowType == typeof(Nullable<>);
			}

			public static FastType GetNullableUnderlyingType(FastType instanceType)
			{
				// An enum maps to its underlying integral type, so an enum declared over byte
				// gives byte. Otherwise Nullable.GetUnderlyingType yields the T of T?, or null for
				// a non-nullable type, and GetFastType turns that null into a null FastType.
				if (instanceType.IsEnum)
				{
					return Enum.GetUnderlyingType(instanceType.SlowType).GetFastType();
				}
				else
				{
					return Nullable.GetUnderlyingType(instanceType.SlowType).GetFastType();
				}
			}
		}
	}
}
