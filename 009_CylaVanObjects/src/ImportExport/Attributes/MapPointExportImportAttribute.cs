/*
 * Writes a map point as "[latitude;longitude]" with seven decimals in the invariant culture, and
 * parses that form back into a MapPoint. A null point exports as an empty string, and an empty
 * string imports as null.
 */
using System;
using System.Globalization;
using System.Text;
using GALVETIX.Map.Objects;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class MapPointExportImportAttribute : BaseImportExportAttribute
    {
        public MapPointExportImportAttribute(string name) : base(name)
        {
        }

        public override string Export(object value)
        {
            MapPoint mapPoint = value as MapPoint;
            if (mapPoint == null)
                return string.Empty;

            StringBuilder builder = new StringBuilder();
            builder.Append("[");
            // The invariant culture keeps a dot as the decimal separator, so ';' is the only field
            // separator; for example, 1.5 becomes "1.5000000".
            builder.Append(mapPoint.Latitude.ToString("0.0000000", CultureInfo.InvariantCulture));
            builder.Append(";");
            builder.Append(mapPoint.Longitude.ToString("0.0000000", CultureInfo.InvariantCulture));
            builder.Append("]");

            return builder.ToString();
        }

        public override object Import(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;

            // Trim removes only the outer brackets, so "[1.5;2.25]" splits into "1.5" and "2.25".
            string[] points = value.Trim('[', ']').Split(';');
            double lat = double.Parse(points[0], CultureInfo.InvariantCulture);
            double lng = double.Parse(points[1], CultureInfo.InvariantCulture);
            return new MapPoint(lat, lng);
        }
    }
}
