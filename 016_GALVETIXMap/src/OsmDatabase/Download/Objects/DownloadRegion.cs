/*
 * Describes a rectangular map region split into downloadable pieces, and tracks how many of those
 * pieces already have a download time. A piece counts as downloaded once its LastUpdateTime is
 * later than DateTimeEx.MinValue. DownloadPieces has DownloadRegionsManager fill the piece list,
 * then sorts it by timestamp. The counters and the sort lock the shared m_pieces list through
 * LockManager. The accessor Pieces and GetMinAndMaxDate read the list without that lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVETIX.Time;
using GALVETIX.Map.MapEngine;
using GALVETIX.Lock;

namespace GALVETIX.Map.OsmDatabase.Download.Objects
{
    public class DownloadRegion
    {
        public DownloadRegion()
        {
            Id = 0;
            Name = string.Empty;
            GeoPoint1 = new GeoPoint();
            GeoPoint2 = new GeoPoint();
            CreateTime = DateTimeEx.MinValue;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public GeoPoint GeoPoint1 { get; set; }
        public GeoPoint GeoPoint2 { get; set; }
        public DateTimeEx CreateTime { get; set; }

        /// <summary>
        /// Разделы области.
        /// </summary>
        private List<DownloadRegionPiece> m_pieces = new List<DownloadRegionPiece>();

        /// <summary>
        /// Разделы области.
        /// </summary>
        public List<DownloadRegionPiece> Pieces
        {
            get { return m_pieces; }
        }

        /// <summary>
        /// Количество всех разделов области.
        /// </summary>
        public int TotalPiecesCount
        {
            get
            {
                // The list itself is the lock key, so these readers and the sort serialize on the
                // same object.
                using (LockManager.Lock(m_pieces))
                {
                    return m_pieces.Count;
                }
            }
        }

        /// <summary>
        /// Количество загруженных ранее разделов области.
        /// </summary>
        public int DownloadedPiecesCount
        {
            get
            {
                using (LockManager.Lock(m_pieces))
                {
                    // MinValue marks a piece that was never downloaded, so only pieces with a real
                    // timestamp are counted.
                    return m_pieces.Count(x => x.LastUpdateTime > DateTimeEx.MinValue);
                }
            }
        }

        /// <summary>
        /// Область была загружена полностью.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                // The two counts are taken under separate locks, so the list can change between
                // them. An empty list gives 0 == 0, which counts as loaded.
                return TotalPiecesCount == DownloadedPiecesCount;
            }
        }

        /// <summary>
        /// Сортировать разделы по их ВременнОй метке.
        /// </summary>
        public void SortByLastUpdateTime()
        {
            // Sorting happens only when every piece has a timestamp. Otherwise the list keeps its
            // current order.
            if (!IsLoaded)
                return;
            
            using (LockManager.Lock(m_pieces))
            {
                // Ascending order puts the oldest-updated piece first.
                m_pieces.Sort((a, b) => a.LastUpdateTime.CompareTo(b.LastUpdateTime));
            }
        }

        /// <summary>
        /// Загрузить разделы области.
        /// </summary>
        public void DownloadPieces()
        {
            // Pieces are requested only while the list is empty, so a filled region is not fetched
            // again.
            if (m_pieces.Count == 0)
            {
                DownloadRegionsManager.DownloadRegionPieces(this);
                SortByLastUpdateTime();
            }
        }

        /// <summary>
        /// Получить минимальное и максимальное время обновления разделов.
        /// </summary>
        /// <param name="minDate">Минимальное время обновления раздела.</param>
        /// <param name="maxDate">Максимальное время обновления раздела.</param>
        public void GetMinAndMaxDate(out DateTimeEx minDate, out DateTimeEx maxDate)
        {
            // The starting values are inverted so the first real timestamp replaces both. With no
            // downloaded pieces, minDate stays MaxValue and maxDate stays MinValue.
            minDate = DateTimeEx.MaxValue;
            maxDate = DateTimeEx.MinValue;

            foreach (var rp in m_pieces)
            {
                if (rp.LastUpdateTime > DateTimeEx.MinValue)
                {
                    // Example: with timestamps t1 < t2 plus one MinValue piece, the MinValue piece
                    // is skipped and the result is min t1, max t2.
                    minDate = minDate < rp.LastUpdateTime ? minDate : rp.LastUpdateTime;
                    maxDate = maxDate > rp.LastUpdateTime ? maxDate : rp.LastUpdateTime;
                }
            }
        }
    }
}
