using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using BelneLin.Map;
using BelneLin.Properties;
using GALVETIX.Time;

namespace BelneLin.Logic.Utils
{
    /// <summary>
    /// Values kept in metric units (km/h, km, m) shown in the unit system and coordinate format
    /// the user chose.
    /// </summary>
    public static class UnitConverter
    {
        private const double C_KM_PER_MILE = 1.609344;
        private const double C_KM_PER_NAUTICAL_MILE = 1.852;
        private const double C_METERS_PER_FOOT = 0.3048;
        private static readonly Regex s_isoDate = new Regex(@"\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2}(\.\d+)?(Z|[+-]\d{2}:\d{2})?");
        private static readonly Regex s_number = new Regex(@"-?\d+(\.\d+)?");

        public static UnitTypes CurrentUnit { get; set; } = UnitTypes.Metric;

        public static LocationFormatTypes LocationFormat { get; set; } = LocationFormatTypes.DecimalDegrees;

        private static double largeUnitKm => CurrentUnit == UnitTypes.Metric ? 1 : CurrentUnit == UnitTypes.Nautical ? C_KM_PER_NAUTICAL_MILE : C_KM_PER_MILE;

        /// <summary>km/h to km/h, mph or knots.</summary>
        public static double Speed_MetricToCurrent(double speed) => speed / largeUnitKm;

        public static double Speed_CurrentToMetric(double speed) => speed * largeUnitKm;

        public static string Speed_UnitName =>
            CurrentUnit == UnitTypes.Metric ? Resources.Unit_SpeedMeters : CurrentUnit == UnitTypes.Nautical ? Resources.Unit_SpeedNauticalMiles : Resources.Unit_SpeedMiles;

        /// <summary>km to km, miles or nautical miles.</summary>
        public static double Distance_MetricToCurrent(double distance) => distance / largeUnitKm;

        public static string Distance_UnitNameLarge =>
            CurrentUnit == UnitTypes.Metric ? Resources.Unit_DistanceMeters : CurrentUnit == UnitTypes.Nautical ? Resources.Unit_DistanceNauticalMile : Resources.Unit_DistanceMiles;

        /// <summary>Metres as metres, or as feet outside the metric system, e.g. "120 m".</summary>
        public static string FormatAltitude(double altitude)
        {
            return CurrentUnit == UnitTypes.Metric
                ? altitude.ToString("0") + " " + Resources.Unit_meter
                : (altitude / C_METERS_PER_FOOT).ToString("0") + " " + Resources.Unit_Foot;
        }

        /// <summary>
        /// The position in LocationFormat: latitude and longitude on two lines for the degree
        /// formats, one line for UTM, MGRS and SK-42 (Gauss-Krüger).
        /// </summary>
        public static string GetFullGPSFormatWithNewLines(double latitude, double longitude)
        {
            switch (LocationFormat)
            {
                case LocationFormatTypes.DegreesMinutesSeconds:
                    return Resources.Latitude + ": " + toDms(latitude, "N", "S") + Environment.NewLine + Resources.Longitude + ": " + toDms(longitude, "E", "W");
                case LocationFormatTypes.UTM:
                    UTMConvertion.WGS84toUTM(latitude, longitude, out double x, out double y, out int zone, out string band, out bool north);
                    return string.Format(CultureInfo.InvariantCulture, "{0}{1} {2:0} {3:0}", zone, band, x, y);
                case LocationFormatTypes.MGRS:
                    return MgrsConvertion.Wgs84ToMgrs(latitude, longitude);
                case LocationFormatTypes.CK42:
                    GaussKrugerConvertion.GeoToMeters(latitude, longitude, out double gx, out double gy);
                    return string.Format(CultureInfo.InvariantCulture, "X {0:0} Y {1:0}", gx, gy);
                default:
                    return Resources.Latitude + ": " + latitude.ToString("0.000000", CultureInfo.InvariantCulture) + Environment.NewLine
                        + Resources.Longitude + ": " + longitude.ToString("0.000000", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Named values of a fix for a list: position, altitude, radius, speed, direction and, when
        /// withDate, the local time of the fix.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetFullGPSParameters(double latitude, double longitude, double altitude, double radius,
            double speed, int direction, DateTimeEx infoDate, bool withDate)
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            foreach (string line in GetFullGPSFormatWithNewLines(latitude, longitude).Split(new[] { Environment.NewLine }, StringSplitOptions.None))
            {
                int colon = line.IndexOf(": ", StringComparison.Ordinal);
                result.Add(colon > 0 ? new KeyValuePair<string, string>(line.Substring(0, colon), line.Substring(colon + 2))
                    : new KeyValuePair<string, string>(LocationFormat.ToString(), line));
            }
            result.Add(new KeyValuePair<string, string>(Resources.Altitude, FormatAltitude(altitude)));
            result.Add(new KeyValuePair<string, string>(Resources.Radius, (CurrentUnit == UnitTypes.Metric ? radius : radius / C_METERS_PER_FOOT).ToString("0")
                + " " + (CurrentUnit == UnitTypes.Metric ? Resources.Unit_meter : Resources.Unit_Foot)));
            result.Add(new KeyValuePair<string, string>(Resources.Speed, Speed_MetricToCurrent(speed).ToString("0.0") + " " + Speed_UnitName));
            result.Add(new KeyValuePair<string, string>(Resources.Direction, direction + "°"));
            if (withDate)
                result.Add(new KeyValuePair<string, string>(Resources.Date, ((DateTime)infoDate).ToString(CultureInfo.CurrentCulture)));
            return result;
        }

        /// <summary>
        /// A one-line position "latitude, longitude[, ...]" (invariant numbers) as
        /// GetFullGPSFormatWithNewLines shows it; false when the line holds no position.
        /// </summary>
        public static bool ParseOneLineGpsDataToMulti(string oneLineData, out string multiLineData)
        {
            multiLineData = null;
            MatchCollection numbers = s_number.Matches(oneLineData ?? string.Empty);
            if (numbers.Count < 2)
                return false;
            double latitude = double.Parse(numbers[0].Value, CultureInfo.InvariantCulture);
            double longitude = double.Parse(numbers[1].Value, CultureInfo.InvariantCulture);
            if (Math.Abs(latitude) > 90 || Math.Abs(longitude) > 180)
                return false;
            multiLineData = GetFullGPSFormatWithNewLines(latitude, longitude);
            return true;
        }

        /// <summary>
        /// Writes every ISO 8601 time in the text as a time of the current culture: local time, or
        /// UTC when utc is set.
        /// </summary>
        public static string ReplaceIsoDate(string text, bool utc)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return s_isoDate.Replace(text, m =>
            {
                DateTime time = DateTime.Parse(m.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                if (time.Kind == DateTimeKind.Unspecified)
                    time = DateTime.SpecifyKind(time, DateTimeKind.Utc);
                return (utc ? time.ToUniversalTime() : time.ToLocalTime()).ToString(CultureInfo.CurrentCulture);
            });
        }

        private static string toDms(double value, string positive, string negative)
        {
            double abs = Math.Abs(value);
            int degrees = (int)abs;
            double minutesFull = (abs - degrees) * 60;
            int minutes = (int)minutesFull;
            double seconds = (minutesFull - minutes) * 60;
            return string.Format(CultureInfo.InvariantCulture, "{0}°{1:00}'{2:00.0}\"{3}", degrees, minutes, seconds, value < 0 ? negative : positive);
        }
    }
}
