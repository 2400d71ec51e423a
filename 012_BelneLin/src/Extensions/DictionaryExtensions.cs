using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BelneLin.Extensions
{
    /// <summary>
    /// Look-ups that create a missing entry from a factory, or give a default for it.
    /// </summary>
    public static class DictionaryExtensions
    {
        public static TValue GetByKeyOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, Func<TValue> factory)
        {
            return GetByKeyOrAdd(source, key, k => factory());
        }

        public static TValue GetByKeyOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, Func<TKey, TValue> factory)
        {
            if (!source.TryGetValue(key, out TValue value))
            {
                value = factory(key);
                source[key] = value;
            }
            return value;
        }

        public static TValue GetByKeyOrAdd<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> source, TKey key, Func<TValue> factory)
        {
            return source.GetOrAdd(key, k => factory());
        }

        public static TValue GetByKeyOrAdd<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> source, TKey key, Func<TKey, TValue> factory)
        {
            return source.GetOrAdd(key, factory);
        }

        public static TValue GetByKeyOrAdd<TKey, TValue>(this ConditionalWeakTable<TKey, TValue> source, TKey key, Func<TValue> factory)
            where TKey : class where TValue : class
        {
            return source.GetValue(key, k => factory());
        }

        /// <summary>Sets the value of the key, adding the key when missing.</summary>
        public static void SetByKeyOrAdd<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> source, TKey key, TValue value)
        {
            source.AddOrUpdate(key, value, (k, old) => value);
        }

        public static TValue GetByKeyOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue defaultValue = default(TValue))
        {
            return source.TryGetValue(key, out TValue value) ? value : defaultValue;
        }

        public static TValue GetByKeyOrDefault<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> source, TKey key, TValue defaultValue = default(TValue))
        {
            return source.TryGetValue(key, out TValue value) ? value : defaultValue;
        }
    }
}
