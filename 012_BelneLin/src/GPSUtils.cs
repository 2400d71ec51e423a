/*
 * Turns NMEA text fields into signed numbers and converts between distances and degrees. The
 * parsers replace "." with the current culture's decimal separator before parsing, so a field
 * reads the same under any locale. They return 0 for empty input. CalcDelta and the
 * MetersToDegrees methods take decimal degrees, which is what the latitude and longitude parsers
 * return.
 */
using System;
using System.Globalization;

namespace BelneLin
{
    public abstract class GPSUtils
    {
        /// <summary>
        /// Returns the great-circle distance on a sphere of radius 6371.011 km. num and den are the
        /// sine and cosine parts of the central angle. Atan2 of the two stays accurate both for
        /// very close points and for nearly opposite ones.
        /// </summary>
        public static double CalcDelta(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            double lat1 = latitude1 * Math.PI / 180.0;
            double lon1 = longitude1 * Math.PI / 180.0;
            double lat2 = latitude2 * Math.PI / 180.0;
            double lon2 = longitude2 * Math.PI / 180.0;
            double l1 = Math.Cos(lat1);
            double l2 = Math.Cos(lat2);
            double s1 = Math.Sin(lat1);
            double s2 = Math.Sin(lat2);
            double dLon = lon2 - lon1;
            double cd1 = Math.Cos(dLon);
            double sd1 = Math.Sin(dLon);
            double num = Math.Sqrt(Math.Pow((l2 * sd1), 2) + Math.Pow((l1 * s2 - s1 * l2 * cd1), 2));
            double den = (s1 * s2 + l1 * l2 * cd1);
            return Math.Atan2(num, den) * 6371.011;
        }

        public static double NmeaGetLatitude(string data, string dir)
        {
            // Latitude is ddmm.mmmm, and shorter text returns 0 instead of failing in Substring.
            // Example: "5530.50" gives 55 + 30.50 / 60 = 55.508333.
            if (string.IsNullOrEmpty(data) || data.Length < 4)
                return 0;
            double d = Int32.Parse(data.Substring(0, 2));
            double m = double.Parse(data.Substring(2).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
            d += m / 60.0;
            if (dir == "S")
                d = -d;
            return d;
        }

        public static double NmeaGetLongitude(string data, string dir)
        {
            // Longitude has three degree digits, so the minimum length is 5. Example: "03730.00"
            // with "W" gives -(37 + 30 / 60) = -37.5.
            if (string.IsNullOrEmpty(data) || data.Length < 5)
                return 0;
            double d = Int32.Parse(data.Substring(0, 3));
            double m = double.Parse(data.Substring(3).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
            d += m / 60.0;
            if (dir == "W")
                d = -d;
            return d;
        }

        public static float NmeaGetMagneticVariation(string data, string dir)
        {
            if (string.IsNullOrEmpty(data))
                return 0;
            float d = float.Parse(data.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
            if (dir == "W")
                d = -d;
            return d;
        }

        public static double NmeaGetSpeed(string data)
        {
            if (string.IsNullOrEmpty(data))
                return 0;
            // Example: 10 knots gives 5.14444.
            return double.Parse(data.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) * 0.514444444; // Knot => m/s
        }

        public static double NmeaGetAltitute(string data, string unit, string minus)
        {
            if (string.IsNullOrEmpty(data))
                return 0;
            double d = double.Parse(data.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
            if (minus == "-")
                d = -d;
            return d;
        }

        [Obsolete("Average for Latitude")]
        public static double MetersToDegrees(double meters)
        {
            return meters * 8.99928005e-06;
        }

        public static double MetersToDegreesLat(double lat, double meters)
        {
            // Kilometres divided by the length of one degree of latitude. At the equator that
            // length is 111.143 - 0.562 = 110.581 km, so 1000 m gives about 0.009043 degrees.
            double distance = meters / 1000;
            double meridialLength = Math.Abs(111.143 - 0.562 * Math.Cos(2 * DegreesToRadians(lat)));
            return distance / meridialLength;
        }

        public static double MetersToDegreesLon(double lat, double meters)
        {
            var distance = meters / 1000;
            // One degree of longitude shrinks with latitude. At 60 degrees it is 111.321 * 0.5 +
            // 0.094 = 55.7545 km, so 1000 m gives about 0.017936 degrees. Near the poles the
            // divisor approaches zero and the result grows very large.
            var meridialLength = Math.Abs(111.321 * Math.Cos(DegreesToRadians(lat)) - 0.094 * Math.Cos(3 * DegreesToRadians(lat)));
            return distance / meridialLength;
        }

        public static double DegreesToRadians(double degrees)
        {
            return degrees / (180 / Math.PI);
        }

        private static double RadiansToDegrees(double radians)
        {
            return (180 / Math.PI) * radians;
        }
    }
}
