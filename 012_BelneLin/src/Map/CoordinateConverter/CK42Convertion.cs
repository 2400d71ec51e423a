/*
 * Converts single points between WGS84 latitude and longitude in degrees and CK-42 rectangular
 * coordinates in metres on the Krassovsky ellipsoid, using 6-degree zones. ConvertToCK42 runs a
 * fixed chain: degrees to radians, geodetic to geocentric on WGS84, a shift, rotation and scale
 * into the CK-42 frame, geocentric back to geodetic on Krassovsky, then the forward zone
 * projection. ConvertToWgs84 runs the mirror chain in reverse order. Every stage takes and returns
 * a private Point whose X and Y hold longitude and latitude, or easting and northing, depending on
 * the stage. All members are static and share no mutable state.
 */
using System;

namespace BelneLin.Map.CoordinateConverter;

    public class CK42Convertion
    {
        #region Константы

        private const double C_ONE_DEGREE_RADIANS = 0.01745329251994329576923690768489d;
        private const double C_ONE_RADIAN_DEGREE = 57.2957795130823208766665370127735d;
        private const double C_HALF_PI = Math.PI / 2d;
        private const double C_TWO_PI = Math.PI * 2d;
        /// <summary>
        /// Semi-major axes are in metres; the *_ES values are used as first eccentricity squared,
        /// as in rn = a / sqrt(1 - es·sin²φ).
        /// </summary>
        private const double C_KRASSOVSKI_BIG = 6378245.000000d;
        private const double C_KRASSOVSKI_ES = 0.006693421622965862d;
        private const double C_WGS_BIG = 6378137.000000d;
        private const double C_WGS_ES = 0.006694379990141316d;
        /// <summary>
        /// Shift in metres, small-angle rotation in radians, and scale used by geocentricFromWgs84
        /// and geocentricToWgs84; both methods read this one set, so changing a value changes both
        /// directions together.
        /// </summary>
        private const double C_DX = 23.57d;
        private const double C_DY = -140.95d;
        private const double C_DZ = -79.8d;
        private const double C_RX = 0d;
        private const double C_RY = 0.000001696847883883376d;
        private const double C_RZ = 0.000003830028080765334d;
        private const double C_M = 0.99999978d;

        #endregion

        #region Структуры

        /// <summary>
        /// Value type, so each stage returns a fresh copy; Z starts at 0 and carries height where a
        /// stage sets it.
        /// </summary>
        private struct Point
        {
            public double X;
            public double Y;
            public double Z;
        }

        #endregion

        /// <summary>
        /// Преобразовать из WGS84 в система координат 1942 года по 6-градусным зонам по псевдоэллипсу Красовского по ГОСТу 32453-2017
        /// </summary>
        /// <param name="lat">Широта</param>
        /// <param name="lon">Долгота</param>
        /// <param name="y">Выходное значение</param>
        /// <param name="x">Выходное значение</param>
        public static void ConvertToCK42(double lat, double lon, out double y, out double x)
        {
            // Z stays 0, so the input is treated as lying on the WGS84 ellipsoid surface.
            var point = new Point();
            point.X = lon;
            point.Y = lat;

            point = degreesToRadians(point);
            point = geodeticToGeocentric(point, C_WGS_BIG, C_WGS_ES);
            point = geocentricFromWgs84(point); // (Данные СК-42)
            point = geocentricToGeodetic(point, C_KRASSOVSKI_BIG, C_KRASSOVSKI_ES);
            // forward puts the easting, including the zone prefix, in X and the northing in Y.
            point = forward(point);

            // For example, zone 7 with a local easting of 12 345 m gives x = 7 512 345.
            x = point.X;
            y = point.Y;
        }

        /// <summary>
        /// Преобразует данные Системы Координат СК-42 (ГОСТ 32453-2017) в WGS-84
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="lon"></param>
        /// <param name="lat"></param>
        public static void ConvertToWgs84(double x, double y, out double lon, out double lat)
        {
            // x must keep its zone prefix, because inverse reads the zone from its leading digits.
            var point = new Point();
            point.X = x;
            point.Y = y;

            // inverse already returns radians, so no degree conversion is needed before the
            // geocentric step.
            point = inverse(point);
            point = geodeticToGeocentric(point, C_KRASSOVSKI_BIG, C_KRASSOVSKI_ES);
            point = geocentricToWgs84(point);
            point = geocentricToGeodetic(point, C_WGS_BIG, C_WGS_ES);
            // Only X and Y are scaled; the height left in Z is not returned to the caller.
            point = radiansToDegrees(point);

            lon = point.X;
            lat = point.Y;
        }

        /// <summary>
        /// Expects longitude in X and latitude in Y, both in radians, and height in Z. rn is the
        /// prime vertical radius at that latitude.
        /// </summary>
        private static Point geodeticToGeocentric(Point p, double earthRadius, double es)
        {
            var longitude = p.X;
            var latitude = p.Y;
            var height = p.Z;

            // Latitudes up to 0.1% past a pole are snapped to it, e.g. 1.0005·π/2 becomes π/2;
            // 1.002·π/2 throws.
            if ((latitude < -C_HALF_PI) && (latitude > -1.001 * C_HALF_PI))
            {
                latitude = -C_HALF_PI;
            }
            else if ((latitude > C_HALF_PI) && (latitude < 1.001 * C_HALF_PI))
            {
                latitude = C_HALF_PI;
            }
            else if ((latitude < -C_HALF_PI) || (latitude > C_HALF_PI))
            {
                throw new Exception("Latitude less than pi/2");
            }

            // Only the upper side is wrapped: 200° in radians becomes -160°, while values below -π
            // pass unchanged.
            if (longitude > Math.PI)
            {
                longitude -= C_TWO_PI;
            }

            double rn;
            var sinLatitude = Math.Sin(latitude);
            var cosLatitude = Math.Cos(latitude);

            rn = earthRadius / Math.Sqrt(1.0 - es * (sinLatitude * sinLatitude));

            return new Point
            {
                X = rn * cosLatitude * Math.Cos(longitude),
                Y = rn * cosLatitude * Math.Sin(longitude),
                Z = ((rn * (1 - es)) + height) * sinLatitude
            };
        }

        /// <summary>
        /// Iterative geocentric-to-geodetic conversion; returns longitude in X, latitude in Y
        /// (radians) and ellipsoidal height in Z.
        /// </summary>
        private static Point geocentricToGeodetic(Point p, double earthRadius, double es)
        {
            const double epsilon = 1.0e-12;
            var epsilon2 = Math.Pow(epsilon, 2);
            var maxIterationsNumber = 30;
            double rs;
            double rsn;
            double rn;
            double he;
            double cphi;
            double sphi;
            double st;
            double rk;
            double rp;
            double rf;
            double rx;
            double ct;
            double nct;
            double nst;
            double dif;
            double pb;
            double ps;
            int i;

            var X = p.X;
            var Y = p.Y;
            var Z = p.Z;

            rs = Math.Sqrt(Math.Pow(X, 2) + Math.Pow(Y, 2));
            rsn = rs / earthRadius;
            rn = Math.Sqrt(Math.Pow(X, 2) + Math.Pow(Y, 2) + Math.Pow(Z, 2));

            // On the polar axis the longitude is undefined and set to 0; a point near the earth's
            // centre throws instead.
            if (rsn < epsilon)
            {
                pb = 0.0;
                if ((rn / earthRadius) < epsilon)
                {
                    throw new Exception("Unknown");
                }
            }
            else
            {
                pb = Math.Atan2(Y, X);
            }

            // ct and st are the cosine and sine of the geocentric angle; cphi and sphi start as a
            // first latitude estimate.
            ct = Z / rn;
            st = rs / rn;
            rx = 1.0 / Math.Sqrt(1 - es * (2 - es) * Math.Pow(st, 2));
            cphi = st * (1.0 - es) * rx;
            sphi = ct * rx;
            i = 0;

            // Each pass refines cos and sin of latitude; the loop stops once the squared change is
            // at most 1e-24 or after 30 passes, keeping the last estimate without error.
            do
            {
                i = i + 1;
                rk = earthRadius / Math.Sqrt(1.0 - es * sphi * sphi);
                rf = rs * cphi + Z * sphi - rk * (1.0 - es * sphi * sphi);
                he = rf;
                rp = es * rk / (rk + he);
                rx = 1.0 / Math.Sqrt(1.0 - rp * (2.0 - rp) * Math.Pow(st, 2));
                nct = st * (1.0 - rp) * rx;
                nst = ct * rx;
                dif = nst * cphi - nct * sphi;
                cphi = nct;
                sphi = nst;
            } while ((Math.Pow(dif, 2) > epsilon2) && (i < maxIterationsNumber));

            // At a pole nct is 0, the quotient is infinite and Atan yields ±π/2.
            ps = Math.Atan(nst / Math.Abs(nct));

            return new Point
            {
                X = pb,
                Y = ps,
                Z = he,
            };
        }

        /// <summary>
        /// Removes the shift, divides by the scale, then rotates with signs opposite to
        /// geocentricToWgs84, undoing it to first order in the rotation terms.
        /// </summary>
        private static Point geocentricFromWgs84(Point p)
        {
            var shiftedX = (p.X - C_DX) / C_M;
            var shiftedY = (p.Y - C_DY) / C_M;
            var shiftedZ = (p.Z - C_DZ) / C_M;
            var calcRZ = C_RZ * shiftedY;
            var calcRY = C_RY * shiftedZ;

            return new Point
            {
                X = shiftedX + calcRZ - calcRY,
                Y = -C_RZ * shiftedX + shiftedY + C_RX * shiftedZ,
                Z = C_RY * shiftedX - C_RX * shiftedY + shiftedZ,
            };
        }

        /// <summary>
        /// Rotates, multiplies by the scale and adds the shift, producing WGS84 geocentric
        /// coordinates from CK-42 ones.
        /// </summary>
        private static Point geocentricToWgs84(Point p)
        {
            var newX = (C_M * (p.X - (C_RZ * p.Y) + (C_RY * p.Z))) + C_DX;
            var newY = (C_M * ((C_RZ * p.X) + p.Y - (C_RX * p.Z))) + C_DY;
            var newZ = (C_M * (-C_RY * p.X + C_RX * p.Y + p.Z)) + C_DZ;

            return new Point
            {
                X = newX,
                Y = newY,
                Z = newZ,
            };
        }

        private static Point degreesToRadians(Point p)
        {
            var newX = p.X * C_ONE_DEGREE_RADIANS;
            var newY = p.Y * C_ONE_DEGREE_RADIANS;

            return new Point
            {
                X = newX,
                Y = newY,
                Z = p.Z,
            };
        }

        private static Point radiansToDegrees(Point p)
        {
            var X = p.X * C_ONE_RADIAN_DEGREE;
            var Y = p.Y * C_ONE_RADIAN_DEGREE;

            return new Point
            {
                X = X,
                Y = Y,
                Z = p.Z,
            };
        }

        /// <summary>
        /// Геодезические (широта, долгота) в прямоугольные (x, y) координаты
        /// </summary>
        /// <param name="p"> Точка, широта и долгота которой в радианах</param>
        private static Point forward(Point p)
        {
            // Series coefficients for m1fn; inverse repeats the same values, and the two must
            // match for a round trip to agree.
            const double e0 = 0.9983245386485317;
            const double e1 = 0.002514246464313727;
            const double e2 = 2.6382891499463875e-06;
            const double e3 = 3.416578314713019e-09;

            var longitude = p.X;
            var latitude = p.Y;
            // Example: a longitude of 37.6° gives zone 7, whose central meridian is 39°.
            var zoneNumber = getZoneByLon(longitude * C_ONE_RADIAN_DEGREE);
            var zonePivot = getZonePivot(zoneNumber);
            // normalizeLon keeps the difference within ±π when the point and the central meridian
            // lie on opposite sides of ±180°.
            var diffLon = normalizeLon(longitude - zonePivot);
            var sinLat = Math.Sin(latitude);
            var cosLat = Math.Cos(latitude);
            // The easting and northing series are in powers of l, the longitude difference scaled
            // by cos φ.
            var l = cosLat * diffLon;
            var l2 = Math.Pow(l, 2);
            // gEs is e'²·cos²φ, where e'² = e²/(1 - e²).
            var gEs = C_KRASSOVSKI_ES / (1 - C_KRASSOVSKI_ES) * Math.Pow(cosLat, 2);
            var gT = Math.Tan(latitude);
            var gT2 = Math.Pow(gT, 2);
            var w = Math.Sqrt(1 - (C_WGS_ES * Math.Pow(sinLat, 2)));
            var n = C_KRASSOVSKI_BIG / w;
            // m is the meridian arc length in metres from the equator to the latitude.
            var m = C_KRASSOVSKI_BIG * m1fn(e0, e1, e2, e3, latitude);
            var zoneOffset = findZoneOffset(zoneNumber);
            var xIntermediate = n * l * (1 + l2 / 6 * (1 - gT2 + gEs + l2 / 20 * (5 - 18 * gT2 + Math.Pow(gT2, 2) + 72 * gEs - 58 * (C_KRASSOVSKI_ES / (1 - C_KRASSOVSKI_ES)))));
            var yIntermediate = m + (n * Math.Tan(latitude) * (l2 * (0.5 + l2 / 24 * (5 - gT2 + 9 * gEs + 4 * Math.Pow(gEs, 2) + l2 / 30 * (61 - 58 * gT2 + Math.Pow(gT2, 2) + 600 * gEs - 330 * (C_KRASSOVSKI_ES / (1 - C_KRASSOVSKI_ES)))))));

            // Adds the zone prefix and the 500 000 m false easting, so the zone can later be read
            // back from the easting.
            var predX = (1 * xIntermediate) + zoneOffset;
            var predY = 1 * yIntermediate;

            return new Point
            {
                X = predX,
                Y = predY,
                Z = p.Z,
            };
        }



        /// <summary>
        /// Вычисляет смещение по оси X для зоны
        /// </summary>
        /// <param name="zone"></param>
        /// <returns></returns>
        private static int findZoneOffset(int zone)
        {
            // Example: zone 7 gives 7 500 000, the zone in the millions and 500 000 m for the
            // central meridian.
            return 1000000 * zone + 500000;
        }

        /// <summary>
        /// Геодезические (широта, долгота) из прямоугольной Гауссовой проекции (x, y)
        /// </summary>
        /// <param name="p"></param>
        private static Point inverse(Point p)
        {
            // Must equal the coefficients in forward so the footpoint latitude inverts the
            // meridian arc used there.
            const double e0 = 0.9983245386485317;
            const double e1 = 0.002514246464313727;
            const double e2 = 2.6382891499463875e-06;
            const double e3 = 3.416578314713019e-09;

            double phiF;
            double lambda;
            double delta;

            var maxIterations = 6;
            var iterations = 0;
            // The zone comes from the leading digits of X; subtracting its offset leaves the
            // easting relative to the central meridian.
            var zoneByX = getZoneByX(p.X);
            var zoneOffset = findZoneOffset(zoneByX);
            var x = p.X - zoneOffset;
            var y = p.Y;
            var zonePivot = getZonePivot(zoneByX);
            // Fixed-point iteration solves for the footpoint latitude b whose meridian arc matches
            // the northing, starting from b = y / a.
            var a = y / C_KRASSOVSKI_BIG;
            var b = a;

            while (true)
            {
                delta = (a + e1 * Math.Sin(2 * b) - e2 * Math.Sin(4 * b) + e3 * Math.Sin(6 * b)) / e0 - b;

                b = b + delta;

                // The loop converges at a step of at most 1e-10 rad; if the 7th step is still
                // larger, it throws.
                if (Math.Abs(delta) <= 0.0000000001)
                {
                    break;
                }

                if (iterations >= maxIterations)
                {
                    throw new Exception("Max iterations");
                }

                iterations++;
            }

            // At or past a pole the series is skipped: latitude becomes ±π/2 by the sign of the
            // northing and longitude the central meridian.
            if (Math.Abs(b) < C_HALF_PI)
            {
                var sinPhif = Math.Sin(b);
                var cosPhif = Math.Cos(b);
                var tanPhif = Math.Tan(b);
                var c = (C_KRASSOVSKI_ES / (1 - C_KRASSOVSKI_ES)) * Math.Pow(cosPhif, 2);
                var c2 = Math.Pow(c, 2);
                var t = Math.Pow(tanPhif, 2);
                var t2 = Math.Pow(t, 2);
                var v = 1 - (C_KRASSOVSKI_ES * Math.Pow(sinPhif, 2));
                var n = (C_KRASSOVSKI_BIG / Math.Sqrt(v));
                var r = (n * (1 - C_KRASSOVSKI_ES)) / v;
                // d is the local easting divided by the prime vertical radius at the footpoint
                // latitude.
                var d = x / n;
                var d2 = Math.Pow(d, 2);

                phiF = b - (n * tanPhif * d2 / r) * (0.5 - d2 / 24 * (5 + 3 * t + 10 * c - 4 * c2 - 9 * (C_KRASSOVSKI_ES / (1 - C_KRASSOVSKI_ES)) - d2 / 30 * (61 + 90 * t + 298 * c + 45 * t2 - 252 * (C_KRASSOVSKI_ES / (1 - C_KRASSOVSKI_ES)) - 3 * c2)));
                // The series result is divided by cos φ and added to the central meridian, then
                // wrapped into ±π.
                lambda = normalizeLon(zonePivot + d * (1 - d2 / 6 * (1 + 2 * t + c - d2 / 20 * (5 - 2 * c + 28 * t - 3 * c2 + 8 * (C_KRASSOVSKI_ES / (1 - C_KRASSOVSKI_ES)) + 24 * t2))) / cosPhif);
            }
            else
            {
                phiF = C_HALF_PI * sign(y);
                lambda = zonePivot;
            }

            // Z stays 0, so ConvertToWgs84 treats the point as being at zero height on the
            // Krassovsky ellipsoid.
            return new Point
            {
                X = lambda,
                Y = phiF
            };
        }

        private static int getZoneByX(double x)
        {
            // Truncates toward zero; the zone is the millions part, so any x below 1 000 000 gives zone 0.
            var intX = (int)x;
            var zone = intX / 1000000;

            return zone;
        }

        /// <summary>
        /// Получить количество цифр целого числа
        /// </summary>
        /// <param name="n"></param>
        private static int digitsCount(int n)
        {
            // Example: -123 gives 1 + 2 = 3; zero is handled separately, since Log10(0) is
            // negative infinity.
            if (n != 0)
            {
                return 1 + (int)Math.Log10(Math.Abs(n));
            }

            return 1;
        }

        /// <summary>
        ///  Серединный меридиан зоны
        /// </summary>
        /// <param name="zone">номер зоны</param>
        /// <returns></returns>
        private static double getZonePivot(int zone) => ((zone * 6) - 3) * C_ONE_DEGREE_RADIANS;

        /// <summary>
        /// Получить номер зоны по долготе
        /// </summary>
        /// <param name="lon"></param>
        private static int getZoneByLon(double lon)
        {
            // Example: -75° gives lonAbs 105, then 111 / 6 = 18, plus 30 = zone 48; positive 37.6°
            // gives 43 / 6 = 7.
            if (lon < 0)
            {
                var lonAbs = 180 + lon;
                return (int)(6 + lonAbs) / 6 + 30;
            }

            return (int)(6 + lon) / 6;
        }

        /// <summary>
        /// Длина дуги меридиана на единичном эллипсоиде
        /// </summary>
        private static double m1fn(double e0, double e1, double e2, double e3, double phi)
        {
            // Multiplied by a semi-major axis, as in forward, this gives the arc length in metres.
            return e0 * phi - e1 * Math.Sin(2 * phi) + e2 * Math.Sin(4 * phi) - e3 * Math.Sin(6 * phi);
        }

        /// <summary>
        /// Нормализация долготы
        /// </summary>
        /// <param name="x"></param>
        private static double normalizeLon(double x)
        {
            // Example: 4 rad becomes 4 - 2π ≈ -2.28; exactly π also wraps, to -π.
            if (!(Math.Abs(x) < Math.PI))
            {
                return x - sign(x) * C_TWO_PI;
            }

            return x;
        }

        /// <summary>
        /// Знак
        /// </summary>
        /// <param name="x"></param>
        private static double sign(double x)
        {
            // Zero counts as positive.
            if (x < 0.0)
            {
                return -1;
            }

            return 1;
        }
    }
