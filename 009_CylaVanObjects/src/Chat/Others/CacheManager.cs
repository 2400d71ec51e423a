/*
 * Holds objects of one shared base type in three concurrent dictionaries: one object per key, one
 * list per key, and one list per key that also names a "link from" type. Every key pairs an
 * Identity with the type argument given at the call, not the object's runtime type. A value pushed
 * as one type is therefore found only by a read that uses the same type argument. The Push methods
 * return the manager itself, so calls can be chained.
 */
using BelneLin.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace CylaVan.Objects.Chat.Others
{
    public abstract class CacheManager<TBase>
    {
        /// <summary>
        /// Keys use typeof(T) at the call, so a value pushed as IDTO and read back with
        /// Get&lt;SomeDto&gt; hits a different key and is not found.
        /// </summary>
        private readonly ConcurrentDictionary<(Identity id, Type type), TBase> cache = new();
        private readonly ConcurrentDictionary<(Identity id, Type type), List<TBase>> cacheCollection = new();
        private readonly ConcurrentDictionary<(Identity id, Type typeFrom, Type typeInstance), List<TBase>> cacheWithLinkCollection = new();

        /// <summary>
        /// Each item goes through the single-object Push under the id the function returns, so
        /// items that produce the same id share one key.
        /// </summary>
        public CacheManager<TBase> Push<T>(Func<T, Identity> functionGetId, IEnumerable<T> enumerable) where T : TBase
        {
            foreach (var item in enumerable)
            {
                Push(functionGetId(item), item);
            }
            return this;
        }

        public CacheManager<TBase> Push<T>(Identity id, T @object) where T : TBase
        {
            cache.SetByKeyOrAdd((id, typeof(T)), (TBase)@object);
            return this;
        }

        public T Get<T>(Identity id) where T : TBase => (T)cache.GetByKeyOrDefault((id, typeof(T)));
        public T GetOrAdd<T>(Identity id, Func<T> createFunction) where T : TBase => (T)cache.GetByKeyOrAdd((id, typeof(T)), key => (TBase)createFunction());

        public CacheManager<TBase> PushOrAdd<T>(Identity id, IEnumerable<T> listObjects) where T : TBase
        {
            // Appends to any list already stored for the key; OfType drops null entries, while the
            // replacing Push below uses Cast and keeps them.
            var list = cacheCollection.GetByKeyOrAdd((id, typeof(T)), () => []);
            list.AddRange(listObjects.OfType<TBase>());
            return this;
        }

        public void RemoveIf<T>(Identity id, IEnumerable<T> listObjects) where T : TBase
        {
            // An unknown key does nothing. List.Remove takes out only the first equal entry for
            // each item and ignores items that are not present.
            if (!cacheCollection.TryGetValue((id, typeof(T)), out var list))
                return;

            foreach (var item in listObjects)
                list.Remove(item);
        }

        public CacheManager<TBase> Push<T>(Identity id, IEnumerable<T> listObjects) where T : TBase
        {
            // Replaces the whole list stored for the key with a new copy instead of appending to
            // it.
            cacheCollection.SetByKeyOrAdd((id, typeof(T)), listObjects.Cast<TBase>().ToList());
            return this;
        }

        public List<T> GetCollection<T>(Identity id) where T : TBase
        {
            // Returns null for an unknown key, but otherwise a newly copied list, so callers that
            // edit the result leave the cache unchanged.
            if (!cacheCollection.TryGetValue((id, typeof(T)), out var list))
                return null;
            return [.. list.Cast<T>()];
        }

        public CacheManager<TBase> Push<TLinkFrom, TInstance>(Identity id, IEnumerable<TInstance> enumerable) where TLinkFrom : TBase where TInstance : TBase
        {
            var list = cacheWithLinkCollection.GetByKeyOrAdd((id, typeof(TLinkFrom), typeof(TInstance)), i => []);
            list.AddRange(enumerable.Cast<TBase>());
            return this;
        }

        public CacheManager<TBase> Push<TLinkFrom, TInstance>(Identity id, TInstance instance) where TLinkFrom : TBase where TInstance : TBase
        {
            var list = cacheWithLinkCollection.GetByKeyOrAdd((id, typeof(TLinkFrom), typeof(TInstance)), i => []);
            list.Add(instance);
            return this;
        }

        public TInstance Get<TLinkFrom, TInstance>(Identity id) where TLinkFrom : TBase where TInstance : class, TBase
        {
            // Gives the most recently added instance, or null when the key is missing, the list is
            // empty, or the last entry is not a TInstance.
            if (!cacheWithLinkCollection.TryGetValue((id, typeof(TLinkFrom), typeof(TInstance)), out var list))
                return default;
            return list.LastOrDefault() as TInstance;
        }

        public List<TInstance> GetAll<TLinkFrom, TInstance>(Identity id) where TLinkFrom : TBase where TInstance : TBase
        {
            // Unlike GetCollection, a missing key yields an empty list rather than null.
            if (!cacheWithLinkCollection.TryGetValue((id, typeof(TLinkFrom), typeof(TInstance)), out var list))
                return [];
            return list.OfType<TInstance>().ToList();
        }

        public IEnumerable<TInstance> EnumerateAll<TLinkFrom, TInstance>(Identity id) where TLinkFrom : TBase where TInstance : TBase
        {
            if (!cacheWithLinkCollection.TryGetValue((id, typeof(TLinkFrom), typeof(TInstance)), out var list))
                return [];
            // The result is a lazy view over the stored list itself, so it reflects later pushes
            // and is read only when enumerated.
            return list.OfType<TInstance>();
        }
    }
}
