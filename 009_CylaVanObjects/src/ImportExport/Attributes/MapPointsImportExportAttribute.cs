/*
 * Converts a list of map points to bracketed text and back. Each point is written as "[lat;lon]"
 * with seven invariant decimals, and the points are joined with no separator, for example
 * "[1.0000000;2.0000000][3.5000000;4.0000000]". Import splits the text on the brackets, checks the
 * minimum number of points, and then parses each pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALVETIX.Map.Objects;
using CylaVan.Objects.Exceptions;
using System.Globalization;

namespace CylaVan.Objects.ImportExport.Attributes
{
    /// <summary>
    /// Map polygon
    /// </summary>
    public class MapPointsImportExportAttribute : BaseImportExportAttribute
    {
        #region Constructors
        public MapPointsImportExportAttribute(String name)
            : base(name)
        {
        }
        #endregion//Constructors

        #region Public properties
        public Int32 MinNumberPoints { get; set; }
        #endregion  //Public properties

        #region Override methods
        public override String Export(Object value)
        {
            List<MapPoint> points = value as List<MapPoint>;
            // The result of the as-cast is used only after this check has rejected anything that
            // is not a List<MapPoint>, including null.
            if (!(value is List<MapPoint>))
            {
                throw new WrongParameterTypeException("value", "List");
            }
            StringBuilder builder = new StringBuilder();
            foreach (MapPoint point in points)
            {
                builder.Append("[");
                builder.Append(point.Latitude.ToString("0.0000000", CultureInfo.InvariantCulture));
                builder.Append(";");
                builder.Append(point.Longitude.ToString("0.0000000", CultureInfo.InvariantCulture));
                builder.Append("]");
                
            }
            return builder.ToString();
        }

        public override Object Import(String value)
        {
            // RemoveEmptyEntries drops the empty strings between "][" and at both ends, which
            // leaves one "lat;lon" element per point.
            String[] elements = value.Split(new char[] {'[', ']' }, StringSplitOptions.RemoveEmptyEntries);
            // MinNumberPoints defaults to 0, which accepts any count. In that case an empty string
            // yields an empty list.
            if (elements.Length < MinNumberPoints)
            {
                throw new Exception(String.Format("The number of points must be at least {0}", MinNumberPoints));
            }

            // The capacity comes from the length of the text, not from the number of points, so it
            // only affects preallocation.
            List<MapPoint> listPoints = new List<MapPoint>(value.Length);

            foreach (String element in elements)
            {
                String[] pointComponents = element.Split(';');
                

                // Each element needs at least two numbers separated by ';', otherwise an
                // IndexOutOfRangeException is thrown. Any further fields are ignored.
                Double latitude = Double.Parse(pointComponents[0], CultureInfo.InvariantCulture);
                Double longitude = Double.Parse(pointComponents[1], CultureInfo.InvariantCulture);

                MapPoint point = new MapPoint(latitude, longitude);
                listPoints.Add(point);
            }
            return listPoints;
        }
        #endregion//Override methods
    }
}
