/*
 * Provides a library of LINQ-style extension methods. Some are lazy iterators that run only when
 * enumerated (Traverse, Shuffle, Apply, DistinctBy, SelectWithLast). Others finish their work
 * before returning (SplitBy, Eval, SafeSingleOrDefault). The join and set helpers are built from
 * standard GroupJoin, SelectMany and Where calls. ExceptBy reuses LeftOnlyJoin. Most comparisons
 * go through object.Equals or the default equality comparer, so value types and overridden Equals
 * decide what counts as equal.
 */
using BelneLin.Reflection;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BelneLin.Extensions
{
    public static class LinqExtensions
    {
        /// <summary>
        /// use default(TAccumulate) if source is empty
        /// </summary>
        public static TAccumulate Aggregate2<TSource, TAccumulate>(this IEnumerable<TSource> source, TAccumulate seed, Func<TAccumulate, TSource, TAccumulate> func)
        {
            var result = source.Aggregate<TSource, TAccumulate>(seed, func);
            // Any result equal to the seed maps to default, not only the empty case. For example,
            // seed 10 with (a,x)=>a+x over {5,-5} folds back to 10 and returns 0.
            return Equals(result, seed) ? default(TAccumulate) : result;
        }
        /// <summary>
        /// Does a lazy depth-first pre-order walk: each item is yielded before its children.
        /// fnRecurse returning null counts as having no children. Each level of depth adds one
        /// nested iterator.
        /// </summary>
        public static IEnumerable<TSource> Traverse<TSource>(this IEnumerable<TSource> source, Func<TSource, IEnumerable<TSource>> fnRecurse)
        {
            foreach (var item in source)
            {
                yield return item;
                var seqRecurse = fnRecurse(item);
                if (seqRecurse != null)
                {
                    foreach (var itemRecurse in seqRecurse.Traverse(fnRecurse))
                    {
                        yield return itemRecurse;
                    }
                }
            }
        }
        public static IEnumerable<TSource> Shuffle<TSource>(this IEnumerable<TSource> source)
        {
            // A new Random is created on every call, and the source is copied to an array on the
            // first MoveNext.
            Random rng = new Random();
            var array = source.ToArray();
            for (int n = 0; n < array.Length; n++)
            {
                // This is a lazy Fisher-Yates shuffle. It picks from the not-yet-yielded range [n,
                // Length), then moves array[n] into the vacated slot k so that element stays in
                // the pool. For example, with {a,b,c}, n=0 and k=2, it yields c and the array
                // becomes {a,b,a}, so b and a remain candidates.
                int k = rng.Next(n, array.Length);
                yield return array[k];
                array[k] = array[n];
            }
        }
        public static IEnumerable<KeyValuePair<TNewKey, TNewValue>> SelectKeyValue<TKey, TValue, TNewKey, TNewValue>(
            this IEnumerable<KeyValuePair<TKey, TValue>> kv,
            Func<TKey, TNewKey> keySelector,
            Func<TValue, TNewValue> valueSelector) => kv.Select(e => new KeyValuePair<TNewKey, TNewValue>(keySelector(e.Key), valueSelector(e.Value)));
        public static IEnumerable<TSource> Yield<TSource>(this TSource element)
        {
            yield return element;
        }
        public static IEnumerable<TSource> YieldIf<TSource>(this TSource element)
        {
            // Equals(element, null) is true only for a null reference or a Nullable without a
            // value. A null element produces an empty sequence, which is what the other If
            // overloads rely on.
            if (Equals(element, null))
                yield break;                       
            yield return element;
        }
        public static IEnumerable<TSource> Yield<TSource>(this IEnumerable<TSource> source, TSource element) => source.Concat(element.Yield());
        public static IEnumerable<TSource> YieldIf<TSource>(this IEnumerable<TSource> source, TSource element) => source.Concat(element.YieldIf());
        public static IEnumerable<TSource> Yield<TSource>(this TSource element, TSource element2) => element.Yield().Yield(element2);        
        public static IEnumerable<TSource> YieldIf<TSource>(this TSource element, TSource element2) => element.YieldIf().YieldIf(element2);        
        public static IEnumerable<TSource> Yield<TSource>(this TSource element, IEnumerable<TSource> enumerable) => element.Yield().Concat(enumerable);
        public static IEnumerable<TSource> YieldIf<TSource>(this TSource element, IEnumerable<TSource> enumerable) => element.YieldIf().Concat(enumerable);
        public static List<TSource> ToListIf<TSource>(this TSource obj) => obj.YieldIf().ToList();
        public static TSource[] ToArrayIf<TSource>(this TSource obj) => obj.YieldIf().ToArray();
        // IEnumerable<TSource> collection
        public static IEnumerable<TSource> Eval<TSource>(this IEnumerable<TSource> source) => source.ToList();
        /// <summary>
        /// Lazy: the action runs only while the result is enumerated, once per item per
        /// enumeration. It runs before that item is handed out.
        /// </summary>
        public static IEnumerable<TSource> Apply<TSource>(this IEnumerable<TSource> source, Action<TSource> action)
        {
            foreach (var item in source)
            {
                action(item);
                yield return item;
            }
        }
        public static IEnumerable<TSource> Apply<TSource>(this IEnumerable<TSource> source, Action<TSource, int> action)
        {
            // The index is zero-based and counts items in the order this enumeration delivers
            // them.
            var index = 0;
            foreach (var item in source)
            {
                action(item, index++);
                yield return item;
            }
        }
        public static void ForEach<TSource>(this IEnumerable<TSource> source, Action<TSource> action)
        {
            foreach (var item in source)
                action(item);
        }
        public static void ForEach<TSource>(this IEnumerable<TSource> source, Action<TSource, int> action)
        {
            var index = 0;
            foreach (var item in source)
                action(item, index++);
        }
        public static IEnumerable<TSource> SkipDefault<TSource>(this IEnumerable<TSource> source) => source.SkipDefault(k => k);
        /// <summary>
        /// Drops items whose key equals default(TKey) under object.Equals. For example, with int
        /// keys, every item whose key is 0 is removed.
        /// </summary>
        public static IEnumerable<TSource> SkipDefault<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector) => source.Where(v => !Equals(keySelector(v), default(TKey)));
        public static IEnumerable<string> SkipNullOrEmpty(this IEnumerable<string> source) => source.SkipNullOrEmpty(k => k);
        public static IEnumerable<TSource> SkipNullOrEmpty<TSource>(this IEnumerable<TSource> source, Func<TSource, string> keySelector) => source.Where(v => !string.IsNullOrEmpty(keySelector(v)));
        public static IEnumerable<string> SkipNullOrWhiteSpace(this IEnumerable<string> source) => source.SkipNullOrWhiteSpace(k => k);
        public static IEnumerable<TSource> SkipNullOrWhiteSpace<TSource>(this IEnumerable<TSource> source, Func<TSource, string> keySelector) => source.Where(v => !string.IsNullOrWhiteSpace(keySelector(v)));
        public static bool In<TSource>(this TSource x, params TSource[] set) => set.Contains(x);
        public static bool In<TSource>(this TSource x, IEnumerable<TSource> set) => set.Contains(x);
        /// <summary>
        /// Returns true for an empty source.
        /// </summary>
        public static bool AllUnique<T>(this IEnumerable<T> source) =>
            !source.GroupBy(e => e).Any(g => g.Count() > 1);

        /// <summary>
        /// Keeps the first element seen for each key and drops later ones. Keys are compared by the
        /// HashSet's default comparer.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (var element in source)
                if (seenKeys.Add(keySelector(element)))
                    yield return element;
        }
        /// <summary>
        /// Runs eagerly and returns a list of lists. A new group starts at the first element and
        /// whenever splitCondition(current, previous) is true. For example, {1,2,5,6} with
        /// (c,p)=&gt;c-p&gt;1 gives {1,2} and {5,6}. An empty source gives no groups.
        /// </summary>
        public static IEnumerable<IEnumerable<TSource>> SplitBy<TSource>(this IEnumerable<TSource> source, Func<TSource, TSource, bool> splitCondition)
        {
            TSource previousElement = default(TSource);
            var result = new List<List<TSource>>();
            int index = 0;
            foreach (var el in source)
            {
                if (index == 0 || splitCondition(el, previousElement))
                {
                    result.Add(new List<TSource>());
                }
                result[result.Count - 1].Add(el);
                previousElement = el;
                index++;
            }

            return result;
        }
        /// <summary>
        /// Unlike SingleOrDefault, it never throws for multiple elements. It returns default for
        /// zero or for more than one element and reads at most two.
        /// </summary>
        public static T SafeSingleOrDefault<T>(this IEnumerable<T> source)
        {
            VerifyArgument.IsNotNull(source);
            using var enumerator = source.GetEnumerator();
            if (!enumerator.MoveNext())
            {
                return default;
            }
            var t = enumerator.Current;
            return !enumerator.MoveNext() ? t : default;
        }
        /// <summary>
        /// The return type is IEnumerable rather than IOrderedEnumerable, so a ThenBy cannot be
        /// chained directly onto the result.
        /// </summary>
        public static IEnumerable<TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> instance, bool IsAscendingDirection, Func<TSource, TKey> keySelector)
        {
            if (IsAscendingDirection) return instance.OrderBy(keySelector);
            else return instance.OrderByDescending(keySelector);
        }


        #region *** Left Join extensions ***
        /// <summary>
        /// Each left item yields one result per matching right item. An unmatched left item yields
        /// exactly one result, with default(TRight) passed to resultSelector.
        /// </summary>
        public static IEnumerable<TResult> LeftJoin<TLeft, TRight, TKey, TResult>(
            this IEnumerable<TLeft> instance,
            IEnumerable<TRight> collection,
            Func<TLeft, TKey> firstSelector,
            Func<TRight, TKey> secondSelector,
            Func<TLeft, TRight, TResult> resultSelector
            ) => instance
            .GroupJoin(collection, left => firstSelector(left), rigth => secondSelector(rigth), (left, link) => new { left, link })
            .SelectMany(a => a.link.DefaultIfEmpty(), (a, rigth) => resultSelector(a.left, rigth));

        /// <summary>
        /// Yields only left items that have no match. An unmatched item yields a single
        /// DefaultIfEmpty row, so it appears once. Matched items are removed by the Any check no
        /// matter how many matches they have.
        /// </summary>
        public static IEnumerable<TLeft> LeftOnlyJoin<TLeft, TRight, TKey>(
            this IEnumerable<TLeft> instance,
            IEnumerable<TRight> collection,
            Func<TLeft, TKey> firstSelector,
            Func<TRight, TKey> secondSelector
            ) => instance
            .GroupJoin(collection, left => firstSelector(left), rigth => secondSelector(rigth), (left, link) => new { left, link })
            .SelectMany(a => a.link.DefaultIfEmpty(), (a, rigth) => new { a, rigth })
            .Where(a => !a.a.link.Any())
            .Select(a => a.a.left);
        /// <summary>
        /// left outer join that works on IEnumerable<TLeft,TRight> 
        /// </summary>
        public static IEnumerable<(TLeft, TRight)> LeftOuterJoin<TLeft, TRight>(
            this IEnumerable<TLeft> leftCollection,
            IEnumerable<TRight> rightCollection,
            Func<TLeft, TRight, bool> joinFunction) where TLeft : class where TRight : class =>
            leftCollection.Select(left => new { left, right = rightCollection.FirstOrDefault(r => joinFunction(left, r)) }).Select(a =>
            {
                if (a.right == null)
                {
                    return (a.left, right: default(TRight));
                }
                return (a.left, a.right);
            });
        #endregion
        public static ObservableCollection<T> ToObservable<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
        #region *** Intersect/Except extensions ***
        /// <summary>
        /// Builds the full cross product and filters on key equality. A left item is therefore
        /// yielded once per matching right item, and left order is kept.
        /// </summary>
        public static IEnumerable<TLeft> IntersectBy<TLeft, TRight, TKey>(
           this IEnumerable<TLeft> leftCollection,
           IEnumerable<TRight> rightCollection,
           Func<TLeft, TKey> leftSelector,
           Func<TRight, TKey> rightSelector) => leftCollection.SelectMany(left => rightCollection, (left, right) => new { left, right })
              .Where(a => Equals(leftSelector(a.left), rightSelector(a.right)))
              .Select(a => a.left);
        public static IEnumerable<T> NotDefault<T>(this IEnumerable<T> instance) => instance.Where(i => !Equals(i, default(T)));
        /// <summary>
        /// Pairs each item with its key, keeps the pairs whose key matches no value in excepts
        /// (joined with an identity selector), then unwraps the original items.
        /// </summary>
        public static IEnumerable<TSource> ExceptBy<TSource, TExcept>(
            this IEnumerable<TSource> instance,
            IEnumerable<TExcept> excepts,
            Func<TSource, TExcept> exceptSelector)
            => instance
            .Select(i => (i, exceptSelector(i)))
            .LeftOnlyJoin(excepts, l => l.Item2, r => r)
            .Select(i => i.Item1);
        public static IEnumerable<(T v, int i)> SelectWithIndex<T>(this IEnumerable<T> instance) => instance.Select((v, i) => (v, i));
        /// <summary>
        /// Pairs each item with its predecessor. The first item is paired with startLast. For
        /// example, {a,b,c} yields (default,a), (a,b) and (b,c).
        /// </summary>
        public static IEnumerable<(TInput last, TInput item)> SelectWithLast<TInput>(this IEnumerable<TInput> instance, TInput startLast = default)
        {
            var last = startLast;
            foreach (var item in instance)
            {
                yield return (last, item);
                last = item;
            }
        }
        public static IEnumerable<TOutput> SelectWithLast<TInput, TOutput>(this IEnumerable<TInput> instance, Func<TInput, TInput, TOutput> selectFunction, TInput startLast = default)
        {
            var last = startLast;
            foreach (var item in instance)
            {
                yield return selectFunction(last, item);
                last = item;
            }            
        }
        private static bool ContainsIn<T>(this T instance, params T[] items)
        {
            foreach (var item in items)
                if (Equals(instance, item)) return true;
            return false;
        }
        /// <summary>
        /// The params overload compares with object.Equals, while the List overload uses
        /// List.Contains.
        /// </summary>
        public static IEnumerable<TInput> SkipValues<TInput>(this IEnumerable<TInput> instance, params TInput[] skipValues) => instance.Where(i => !i.ContainsIn(skipValues));
        public static IEnumerable<TInput> SkipValues<TInput>(this IEnumerable<TInput> instance, List<TInput> skipValues) => instance.Where(i => !skipValues.Contains(i));
        #endregion
    }
}
