/*
 * Represents one rectangular piece of a download region, carrying its download status, the parsed
 * XML, the node and error counts, and the time of its last update. A LastUpdateTime of
 * DateTimeEx.MinValue marks a piece that has never been downloaded. UrlString turns the piece's
 * two corners into an OpenStreetMap API map request, with the bounding box given in left, bottom,
 * right, top order.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using GALVETIX.Time;
using GALVETIX.Map.MapEngine;

namespace GALVETIX.Map.OsmDatabase.Download.Objects
{
    public class DownloadRegionPiece
    {
        public DownloadRegionPiece()
        {
            Id = 0;
            GeoPoint1 = new GeoPoint();
            GeoPoint2 = new GeoPoint();
            // A new piece starts empty, with no XML, no error and the MinValue timestamp, so
            // IsLoaded is false.
            Status = OsmDownloaderElementStatusEnum.Empty;
            NodesCount = 0;
            SourceXML = null;
            Error = null;
            ErrorsCount = 0;
            LastUpdateTime = DateTimeEx.MinValue;
        }

        /// <summary>
        /// Only the corner points are copied. The Id, status, counts, XML, error and timestamp are
        /// reset to the defaults set by the parameterless constructor.
        /// </summary>
        public DownloadRegionPiece(DownloadRegionPiece piece)
            : this(piece.GeoPoint1, piece.GeoPoint2)
        {
        }

        public DownloadRegionPiece(GeoPoint geoPoint1, GeoPoint geoPoint2)
            : this()
        {
            GeoPoint1 = geoPoint1;
            GeoPoint2 = geoPoint2;
        }

        /// <summary>
        /// Формат запроса на скачку областей.
        /// </summary>
        public static string UrlFormat = "http://api.openstreetmap.org/api/0.6/map?bbox={0},{1},{2},{3}";

        /// <summary>
        /// Идентификатор раздела области.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Координаты раздела области.
        /// </summary>
        public GeoPoint GeoPoint1 { get; set; }
        /// <summary>
        /// Координаты раздела области.
        /// </summary>
        public GeoPoint GeoPoint2 { get; set; }

        public OsmDownloaderElementStatusEnum Status { get; set; }
        public XElement SourceXML { get; set; }
        public int NodesCount { get; set; }

        public Exception Error { get; set; }
        public int ErrorsCount { get; set; }

        /// <summary>
        /// Время последнего обновления
        /// </summary>
        public DateTimeEx LastUpdateTime { get; set; }
        /// <summary>
        /// Раздел был закачен ранее.
        /// </summary>
        public bool IsLoaded
        {
            // DateTimeEx.MinValue serves as the "never downloaded" sentinel here, matching the
            // check used by DownloadRegion.
            get { return LastUpdateTime != DateTimeEx.MinValue; }
        }

        /// <summary>
        /// Возвращает строку - URL-адрес запроса
        /// </summary>
        public string UrlString
        {
            // The OSM bbox order is left,bottom,right,top, so GeoPoint1 is taken as the west/north
            // corner and GeoPoint2 as the east/south corner. InvariantCulture keeps a dot as the
            // decimal separator whatever the locale.
            get { return string.Format(CultureInfo.InvariantCulture, UrlFormat, GeoPoint1.Longitude, GeoPoint2.Latitude, GeoPoint2.Longitude, GeoPoint1.Latitude); }
        }
    }
}
