using System;
using GALVETIX.Map.MapEngine;

namespace GALVETIX.Map.OsmDatabase.Download.Objects
{
    /// <summary>
    /// Splits an area into a grid of equal pieces no larger than the set maximum in each direction,
    /// and tracks progress counters.
    /// </summary>
    public class OsmDownloadInformer
    {
        public OsmDownloadInformer()
        {
            // Defaults must be set before Set runs, since the second constructor calls Set right
            // after this.
            LatitudeMaxInterval  = 0.01;
            LongitudeMaxInterval = 0.01;
        }

        public OsmDownloadInformer(GeoPoint geo1, GeoPoint geo2)
            : this()
        {
            Set(geo1, geo2);
        }

        public void Set(GeoPoint geo1, GeoPoint geo2)
        {
            // Corners may come in any order; min and max are taken per axis.
            LatMin = Math.Min(geo1.Latitude, geo2.Latitude);
            LonMin = Math.Min(geo1.Longitude, geo2.Longitude);

            LatMax = Math.Max(geo1.Latitude, geo2.Latitude);
            LonMax = Math.Max(geo1.Longitude, geo2.Longitude);

            double latInterval = LatMax - LatMin;
            double latCount = latInterval/LatitudeMaxInterval;
            // Count is rounded up so pieces never exceed the maximum, then the size is shrunk to
            // fit exactly. Example: span 0.025 at max 0.01 gives 3 pieces of about 0.00833.
            LatCount = (long) Math.Ceiling(latCount);
            // A zero span gives a count of 0 and a size of NaN from 0/0.
            LatInterval = latInterval/LatCount;

            double lonInterval = LonMax - LonMin;
            double lonCount = lonInterval/LongitudeMaxInterval;
            LonCount = (long) Math.Ceiling(lonCount);
            LonInterval = lonInterval/LonCount;

            // Both counts are reset here, so calling Set again restarts progress.
            TotalPiecesCount = LatCount*LonCount;
            DownloadedPiecesCount = 0;
            SavedPiecesCount = 0;
        }

        /// <summary>
        /// Максимальный возможный размер раздела области по широте, в градусах.
        /// </summary>
        public double LatitudeMaxInterval { get; set; }
        /// <summary>
        /// Максимальный возможный размер раздела области по долготе, в градусах.
        /// </summary>
        public double LongitudeMaxInterval { get; set; }

        /// <summary>
        /// Координаты области.
        /// </summary>
        public double LatMin { get; private set; }
        /// <summary>
        /// Координаты области.
        /// </summary>
        public double LonMin { get; private set; }
        /// <summary>
        /// Координаты области.
        /// </summary>
        public double LatMax { get; private set; }
        /// <summary>
        /// Координаты области.
        /// </summary>
        public double LonMax { get; private set; }

        /// <summary>
        /// Размер раздела области по широте, в градусах.
        /// </summary>
        public double LatInterval { get; private set; }
        /// <summary>
        /// Размер раздела области по долготе, в градусах.
        /// </summary>
        public double LonInterval { get; private set; }

        public long LatCount { get; private set; }
        public long LonCount { get; private set; }
        /// <summary>
        /// Все разделы.
        /// </summary>
        public long TotalPiecesCount { get; private set; }
        /// <summary>
        /// Разделы, загруженные ранее.
        /// </summary>
        public int DownloadedPiecesCount { get; set; }
        /// <summary>
        /// Разделы были успешно сохранены в базу.
        /// </summary>
        public int SavedPiecesCount { get; set; }

    }
}
