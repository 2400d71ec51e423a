/*
 * Wraps a function in a returned delegate that owns a private cache, so calls with equal arguments
 * reuse the first stored result rather than running the function again. Each factory call creates
 * one new cache that only the returned delegate captures, so two delegates built from the same
 * function never share results. Overloads taking several arguments pack up to five of them into a
 * value tuple key. The weak and plain variants go through GetByKeyOrAdd, the concurrent variants
 * use ConcurrentDictionary.GetOrAdd, and the lazy variants store one Lazy per key so the function
 * body runs at most once per key.
 */
using BelneLin.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BelneLin.Reflection
{
    public static class Memoizer
    {
        /// <summary>
        /// ConditionalWeakTable matches keys by reference identity rather than Equals, so two equal
        /// but distinct TSource instances get separate entries. An entry does not keep its key
        /// alive, and its value stays reachable only as long as the key is. Both class constraints
        /// are needed because the table accepts only reference types.
        /// </summary>
        public static Func<TSource, TReturn> WeakMemoize<TSource, TReturn>(Func<TSource, TReturn> func)
            where TSource : class
            where TReturn : class
        {
            var cache = new ConditionalWeakTable<TSource, TReturn>();

            return
                (s1) =>
                {
                    // GetByKeyOrAdd comes from BelneLin.Extensions; the factory lambda defers func
                    // so it is only meant to run when the key is not already cached.
                    return cache.GetByKeyOrAdd(s1, () => func(s1));
                };
        }

        /// <summary>
        /// Dictionary matches keys through the default Equals and GetHashCode of TSource.
        /// Dictionary does not support concurrent writes, so a delegate from this overload belongs
        /// to one thread at a time; the ConcurrentMemoize overloads cover shared use.
        /// </summary>
        public static Func<TSource, TReturn> Memoize<TSource, TReturn>(Func<TSource, TReturn> func)
        {
            var cache = new Dictionary<TSource, TReturn>();

            return
                (s1) =>
                {
                    return cache.GetByKeyOrAdd(s1, () => func(s1));
                };
        }

        public static Func<TSource1, TSource2, TReturn> Memoize<TSource1, TSource2, TReturn>(Func<TSource1, TSource2, TReturn> func)
        {
            // The key is a value tuple compared element by element, so a call with (1, "a") and a
            // later one with (1, "a") hit the same entry, while (1, "b") adds a second one.
            // Entries are never removed, so the cache grows with each distinct argument
            // combination.
            var cache = new Dictionary<(TSource1, TSource2), TReturn>();

            return
                (s1, s2) =>
                {
                    var cacheKey = (s1, s2);

                    return cache.GetByKeyOrAdd(cacheKey, () => func(s1, s2));
                };
        }

        public static Func<TSource1, TSource2, TSource3, TReturn> Memoize<TSource1, TSource2, TSource3, TReturn>(Func<TSource1, TSource2, TSource3, TReturn> func)
        {
            var cache = new Dictionary<ValueTuple<TSource1, TSource2, TSource3>, TReturn>();

            return
                (s1, s2, s3) =>
                {
                    var cacheKey = (s1, s2, s3);

                    return cache.GetByKeyOrAdd(cacheKey, () => func(s1, s2, s3));
                };
        }

        public static Func<TSource1, TSource2, TSource3, TSource4, TReturn> Memoize<TSource1, TSource2, TSource3, TSource4, TReturn>(Func<TSource1, TSource2, TSource3, TSource4, TReturn> func)
        {
            var cache = new Dictionary<ValueTuple<TSource1, TSource2, TSource3, TSource4>, TReturn>();

            return
                (s1, s2, s3, s4) =>
                {
                    var cacheKey = (s1, s2, s3, s4);

                    return cache.GetByKeyOrAdd(cacheKey, () => func(s1, s2, s3, s4));
                };
        }

        public static Func<TSource1, TSource2, TSource3, TSource4, TSource5, TReturn> Memoize<TSource1, TSource2, TSource3, TSource4, TSource5, TReturn>(Func<TSource1, TSource2, TSource3, TSource4, TSource5, TReturn> func)
        {
            var cache = new Dictionary<ValueTuple<TSource1, TSource2, TSource3, TSource4, TSource5>, TReturn>();

            return
                (s1, s2, s3, s4, s5) =>
                {
                    var cacheKey = (s1, s2, s3, s4, s5);

                    return cache.GetByKeyOrAdd(cacheKey, () => func(s1, s2, s3, s4, s5));
                };
        }

        /// <summary>
        /// GetOrAdd does not lock around the factory, so under contention func can run more than
        /// once for the same key. Only one result is stored, and every caller gets that stored
        /// value. A null s1 makes GetOrAdd throw ArgumentNullException.
        /// </summary>
        public static Func<TSource1, TReturn> ConcurrentMemoize<TSource1, TReturn>(Func<TSource1, TReturn> func)
        {
            var cache = new ConcurrentDictionary<TSource1, TReturn>();

            return
                (s1) =>
                {
                    return cache.GetOrAdd(s1, source => func(source));
                };
        }

        public static Func<TSource1, TSource2, TReturn> ConcurrentMemoize<TSource1, TSource2, TReturn>(Func<TSource1, TSource2, TReturn> func)
        {
            var cache = new ConcurrentDictionary<(TSource1, TSource2), TReturn>();

            return
                (s1, s2) =>
                {
                    // The factory receives the tuple key and unpacks Item1 and Item2 from it, so
                    // the lambda needs no captured s1 and s2. A tuple key is never null, so null
                    // elements are accepted here.
                    return cache.GetOrAdd((s1, s2), @params => func(@params.Item1, @params.Item2));
                };
        }

        public static Func<TSource1, TSource2, TSource3, TReturn> ConcurrentMemoize<TSource1, TSource2, TSource3, TReturn>(Func<TSource1, TSource2, TSource3, TReturn> func)
        {
            var cache = new ConcurrentDictionary<(TSource1, TSource2, TSource3), TReturn>();

            return
                (s1, s2, s3) =>
                {
                    return cache.GetOrAdd((s1, s2, s3), @params => func(@params.Item1, @params.Item2, @params.Item3));
                };
        }

        public static Func<TSource1, TSource2, TSource3, TSource4, TReturn> ConcurrentMemoize<TSource1, TSource2, TSource3, TSource4, TReturn>(Func<TSource1, TSource2, TSource3, TSource4, TReturn> func)
        {
            var cache = new ConcurrentDictionary<(TSource1, TSource2, TSource3, TSource4), TReturn>();

            return
                (s1, s2, s3, s4) =>
                {
                    return cache.GetOrAdd((s1, s2, s3, s4), @params => func(@params.Item1, @params.Item2, @params.Item3, @params.Item4));
                };
        }

        public static Func<TSource1, TSource2, TSource3, TSource4, TSource5, TReturn> ConcurrentMemoize<TSource1, TSource2, TSource3, TSource4, TSource5, TReturn>(Func<TSource1, TSource2, TSource3, TSource4, TSource5, TReturn> func)
        {
            var cache = new ConcurrentDictionary<(TSource1, TSource2, TSource3, TSource4, TSource5), TReturn>();

            return
                (s1, s2, s3, s4, s5) =>
                {
                    return cache.GetOrAdd((s1, s2, s3, s4, s5), @params => func(@params.Item1, @params.Item2, @params.Item3, @params.Item4, @params.Item5));
                };
        }
        /// <summary>
        /// This was chosen because this uses Concurrent Dictionary, but prevents the same call from being made simultaneously
        /// The value stored in the cache is a Lazy of the value being evaluated. These Lazies are resolved in parallel across
        /// threads without blocking the overall cache.
        /// </summary>
        public static Func<TSource1, Lazy<TResult>> ConcurrentLazyMemoize<TSource1, TResult>(Func<TSource1, TResult> func)
        {
            // Each key maps to a Lazy created in the default ExecutionAndPublication mode. If
            // racing threads build several Lazy objects for one key, GetOrAdd keeps only one and
            // the others are dropped unread. As a result func runs at most once per key, on the
            // first read of Value, and other readers wait for it. An exception from func is cached
            // by that Lazy and rethrown on every later Value read for that key.
            var cache = new ConcurrentDictionary<TSource1, Lazy<TResult>>();

            return
                (s1) =>
                {
                    // Building a Lazy is cheap, so GetOrAdd returns quickly and the call to func
                    // waits until the caller reads Value.
                    return cache.GetOrAdd(s1, source => new Lazy<TResult>(() => func(source)));
                };
        }

        public static Func<TSource1, TSource2, Lazy<TResult>> ConcurrentLazyMemoize<TSource1, TSource2, TResult>(Func<TSource1, TSource2, TResult> func)
        {
            var cache = new ConcurrentDictionary<(TSource1, TSource2), Lazy<TResult>>();

            return
                (s1, s2) =>
                {
                    return cache.GetOrAdd((s1, s2), @params => new Lazy<TResult>(() => func(@params.Item1, @params.Item2)));
                };
        }


        public static Func<TSource1, TSource2, TSource3, Lazy<TResult>> ConcurrentLazyMemoize<TSource1, TSource2, TSource3, TResult>(Func<TSource1, TSource2, TSource3, TResult> func)
        {
            var cache = new ConcurrentDictionary<(TSource1, TSource2, TSource3), Lazy<TResult>>();

            return
                (s1, s2, s3) =>
                {
                    return cache.GetOrAdd((s1, s2, s3), @params => new Lazy<TResult>(() => func(@params.Item1, @params.Item2, @params.Item3)));
                };
        }


        public static Func<TSource1, TSource2, TSource3, TSource4, Lazy<TResult>> ConcurrentLazyMemoize<TSource1, TSource2, TSource3, TSource4, TResult>(Func<TSource1, TSource2, TSource3, TSource4, TResult> func)
        {
            var cache = new ConcurrentDictionary<(TSource1, TSource2, TSource3, TSource4), Lazy<TResult>>();

            return
                (s1, s2, s3, s4) =>
                {
                    return cache.GetOrAdd((s1, s2, s3, s4), @params => new Lazy<TResult>(() => func(@params.Item1, @params.Item2, @params.Item3, @params.Item4)));
                };
        }


        public static Func<TSource1, TSource2, TSource3, TSource4, TSource5, Lazy<TResult>> ConcurrentLazyMemoize<TSource1, TSource2, TSource3, TSource4, TSource5, TResult>(Func<TSource1, TSource2, TSource3, TSource4, TSource5, TResult> func)
        {
            var cache = new ConcurrentDictionary<(TSource1, TSource2, TSource3, TSource4, TSource5), Lazy<TResult>>();

            return
                (s1, s2, s3, s4, s5) =>
                {
                    // As in the smaller overloads, the returned Lazy is not evaluated here;
                    // callers must read its Value to run func for these five arguments.
                    return cache.GetOrAdd((s1, s2, s3, s4, s5), @params => new Lazy<TResult>(() => func(@params.Item1, @params.Item2, @params.Item3, @params.Item4, @params.Item5)));
                };
        }
    }
}
