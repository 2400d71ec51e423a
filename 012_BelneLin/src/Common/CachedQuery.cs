using System;
using System.Collections.Generic;
using GALVETIX.Time;

namespace BelneLin.Common
{
    /// <summary>
    /// Строковый запрос с кеширующий результат на заданное время
    /// </summary>
    public class CachedQuery<T> where T : class
    {

        /// <summary>
        /// Конструктор строкового запроса с кешированием, где <paramref name="cacheTime"/> 
        /// время кеширования, <paramref name="loadTimeout"/> таймаут загрузки
        /// </summary>
        public CachedQuery(TimeSpan cacheTime, TimeSpan loadTimeout)
        {
            CacheTime = cacheTime;
            LoadTimeout = loadTimeout;
        }

        /// <summary>
        /// Кеширование 
        /// </summary>
        public TimeSpan CacheTime { get; }

        /// <summary>
        /// Таймаут загрузки
        /// </summary>
        public TimeSpan LoadTimeout { get; }

        // признак режима загрузки
        // true - данные в кеш сейчас загружаются 
        // и запросы из других потоков ждут
        bool m_loadMode = false;

        // Последняя операция обновления кеша
        // если - TimeSpan.Zero, то кеш надо обновить
        // в ином случае возвращается содержание кеша
        TimeSpan m_refreshTime = TimeSpan.Zero;

        // объект для синхронизации доступ к кешу
        object m_syncObject = new object();

        // список с элементами кеша
        List<T> m_cache = new List<T>();

        /// <summary>
        /// Запрос данных, где параметр <paramref name="query"/> - функция выполнения
        /// запроса. Функция возвращает либо кешированные данные, либо выполняет
        /// метод запроса. Параметры <paramref name="allowReadCache"/> и <paramref name="allowWriteCache"/>
        /// определяют возможно ли использовать и читать кеширование и записывать. Так, например, если в кеш 
        /// записывать нельзя, то в этом случае флаг <paramref name="allowWriteCache"/> надо установить в false и кеш не будет использоваться.
        /// </summary>
        public List<T> Query(Func<IEnumerable<T>> query, bool allowReadCache = true, bool allowWriteCache = true)
        {
            // Fresh only if loaded at least once and younger than CacheTime; Clear or a failed
            // Validate reset m_refreshTime to zero, forcing the next call to load.
            if ((allowReadCache) && (m_refreshTime != TimeSpan.Zero) && (ThreadManager.SyncTime - m_refreshTime < CacheTime))
            {
                // данные в кеше актуальны, возвращаем их
                return m_cache;
            }

            // A caller passing both flags false never waits and runs the query directly, even
            // while another thread is loading.
            if (((allowReadCache) || (allowWriteCache)) && (m_loadMode))
            {
                // с данными в кеше сейчас работает кто-то другой

                var s = ThreadManager.SyncTime;
                // Busy-wait polled every 10 ms; m_loadMode is neither volatile nor locked, and
                // m_syncObject is not used here, so two callers can both see false and load at
                // once.
                while (m_loadMode && (ThreadManager.SyncTime - s < LoadTimeout))
                {
                    ThreadManager.Sleep(10);
                }

                // Still loading after LoadTimeout: the waiter gets an exception rather than the
                // old or partial cache.
                if (m_loadMode)
                    throw new TimeoutException();

                // Returns the shared list instance, not a copy; callers that modify it change the
                // cache for everyone.
                return m_cache;
            }

            // если что-то упадет, то кешировать нечего - надо вернуть пустой список
            List<T> result = m_cache;

            // загружаем данные
            if (allowWriteCache)
            {
                // Set only when writing, so read-only reloads never make other callers wait.
                m_loadMode = true;
            }

            try
            {
                // выполняем запрос
                result = new List<T>(query());

                // The cache and its timestamp change only after query() succeeds; if it throws,
                // the old cache and time stay and the exception propagates.
                if (allowWriteCache)
                {
                    m_cache = result;
                    m_refreshTime = ThreadManager.SyncTime;
                }

            }
            finally
            {
                // Always cleared, so a failed query cannot leave waiters blocked until their
                // timeout.
                if (allowWriteCache)
                {
                    m_loadMode = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Загрузка в кеш данных, полученные предварительно
        /// </summary>
        public void Load(IEnumerable<T> items)
        {
            // Copies items so later changes to the caller's sequence do not reach the cache; also
            // ends any wait in progress.
            m_cache = new List<T>(items);
            m_refreshTime = ThreadManager.SyncTime;
            m_loadMode = false;
        }

        /// <summary>
        /// Проверка списка items - не изменился ли его состав. Если набор изменился, то делает
        /// кеш не актуальным.
        /// Работает только с классами, которые унаследованы от EquatableObject
        /// </summary>
        public void Validate(List<T> items)
        {
            List<T> cache = m_cache;
            // Set comparison by Equals in both directions, O(n*m); duplicates and order are
            // ignored, so [a, a, b] matches [b, a].
            if (cache.Exists(v => !items.Exists(v1 => v.Equals(v1))) ||
                items.Exists(v => !cache.Exists(v1 => v.Equals(v1))))
            {
                // есть несовпадения - делаем кеш устаревшим
                // обновление данных произойдет при следующем запросе
                m_refreshTime = TimeSpan.Zero;
            }
            else
            {
                // все элементы хранимого кеша соответствуют запрошенному
                m_refreshTime = ThreadManager.SyncTime;
                // A matching set marks the current cache fresh without reloading it.
                m_loadMode = false;
            }
        }

        /// <summary>
        /// Функция очистки кеша и установка признака того, что его нужно обновить при следующем запросе
        /// </summary>
        public void Clear()
        {
            m_refreshTime = TimeSpan.Zero;
        }

        /// <summary>
        /// Если кеш актуален, то с помощью предиката ищется в нем элемент, без обращения к запросу
        /// Если кеш не актуален, то возвращается null и <paramref name="cacheAvailable"/> равен false
        /// </summary>
        public T TryFindInCache(Predicate<T> match, out bool cacheAvailable)
        {
            // Same freshness rule as Query, but never waits for a load and never runs a query.
            if ((m_refreshTime != TimeSpan.Zero) && (ThreadManager.SyncTime - m_refreshTime < CacheTime))
            {
                cacheAvailable = true;
                // Null here means no element matched while cacheAvailable is true; for a stale
                // cache it means no data.
                return m_cache.Find(match);
            }

            cacheAvailable = false;
            return null;
        }
    }
}
