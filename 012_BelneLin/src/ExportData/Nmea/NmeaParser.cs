using System;
using System.Globalization;
using BelneLin.Extensions;
using GALVETIX.Time;

namespace BelneLin.ExportData.Nmea
{
    /// <summary>
    /// Manages with single Nmea sentence.
    /// </summary>
    public static class NmeaParser
    {
        /// <summary>
        /// Calculates checksum for the specified NMEA body.
        /// </summary>
        /// <param name="nmeaBody">NMEA body.</param>
        /// <returns>Calculated checksum.</returns>
        public static string CalcChecksum(string nmeaBody)
        {
            // XOR of every character of the body; "$" and "*" must be left out of the input.
            int checksum = 0;
            for (int i = 0; i < nmeaBody.Length; i++)
            {
                checksum ^= nmeaBody[i];
            }
            // Two upper-case hex digits with a leading star; for example a checksum of 10 gives
            // "*0A".
            return String.Format("*{0:X2}", checksum);
        }
        
        /// <summary>
        /// Validates length of the parametes.
        /// Increases the array to the specified length if needed.
        /// </summary>
        /// <param name="param">Parameters.</param>
        /// <param name="length">Expected length.</param>
        public static string[] ValidateParamLength(string[] param, int length)
        {
            // A null array becomes an array of nulls of the requested length.
            if(param == null)
            {
                return new string[length];
            }
            if(param.Length < length)
            {
                string[] newParam = new string[length];
                for(int i = 0; i < param.Length; i++)
                {
                    newParam[i] = param[i];
                }
                return newParam;
            }

            // Arrays that are already long enough are returned as they are, never truncated.
            return param;
        }

        /// <summary>
        /// Parses Date value.
        /// </summary>
        /// <param name="value">Value to be parsed.</param>
        public static DateTimeEx ReadDate(string value)
        {
            int day = int.Parse(value.Substring(0, 2));
            int month = int.Parse(value.Substring(2, 2));
            int year = int.Parse(value.Substring(4, 2));
            // Two-digit years 00-89 map to 2000-2089 and 90-99 to 1990-1999; for example "150312"
            // gives 15 March 2012.
            if(year < 90)
            {
                year += 2000;
            }
            else
            {
                year += 1900;
            }
            return new DateTimeEx(year, month, day, 0, 0, 0, DateTimeExKind.Utc);
        }

        /// <summary>
        /// Writes date value.
        /// </summary>
        /// <param name="value">Value to be written.</param>
        public static string WriteDate(DateTimeEx value)
        {
            // Only years 1900-2099 give two digits here.
            return String.Format("{0:00}{1:00}{2:00}", value.UtcDateTime.Day, value.UtcDateTime.Month, value.UtcDateTime.Year < 2000 ? value.UtcDateTime.Year - 1900 : value.UtcDateTime.Year - 2000);
        }

        /// <summary>
        /// Parses DateFull value.
        /// </summary>
        /// <param name="value">Value to be parsed.</param>
        public static DateTimeEx ReadDateFull(string value)
        {
            int year = int.Parse(value.Substring(0, 4));
            int month = int.Parse(value.Substring(4, 2));
            int day = int.Parse(value.Substring(6, 2));
            return new DateTimeEx(year, month, day, 0, 0, 0, DateTimeExKind.Utc);
        }

        /// <summary>
        /// Writes dateFull value.
        /// </summary>
        /// <param name="value">Value to be written.</param>
        public static string WriteDateFull(DateTimeEx value)
        {
            return String.Format("{0:0000}{1:00}{2:00}", value.UtcDateTime.Year, value.UtcDateTime.Month, value.UtcDateTime.Day);
        }

        /// <summary>
        /// Parses Time value.
        /// </summary>
        /// <param name="value">Value to be parsed.</param>
        public static TimeSpan ReadTime(string value)
        {
            int hours = int.Parse(value.Substring(0, 2));
            int minutes = int.Parse(value.Substring(2, 2));
            int seconds = int.Parse(value.Substring(4, 2));
            int milliseconds = 0;
            int start = value.IndexOf('.');
            // Fractional seconds count only when the dot directly follows ssmm-hh digits. They are
            // cut or padded to three digits, so ".5" gives 500 ms.
            if(start == 6)
            {
                string strMilliseconds = value.Substring(start+1);
                if(strMilliseconds.Length > 3)
                {
                    strMilliseconds = strMilliseconds.Substring(0, 3);
                }
                else if(strMilliseconds.Length < 3)
                {
                    strMilliseconds += new string('0', 3 - strMilliseconds.Length);
                }
                milliseconds = int.Parse(strMilliseconds);
            }
            return new TimeSpan(0, hours, minutes, seconds, milliseconds);
        }

        /// <summary>
        /// Writes time value.
        /// </summary>
        /// <param name="value">Value to be written.</param>
        public static string WriteTime(TimeSpan value)
        {
            // Writes hundredths, so 1234 ms becomes ".23" and the last millisecond digit is lost.
            return String.Format("{0:00}{1:00}{2:00}.{3:00}", value.Hours, value.Minutes, value.Seconds, value.Milliseconds/10);
        }

        /// <summary>
        /// Parses Coord value.
        /// </summary>
        /// <param name="value">Value to be parsed.</param>
        public static double ReadCoord(string value)
        {
            int index = value.IndexOf('.');
            if (index < 0)
            {
                index = value.Length;
            }
            // Two minute digits plus at least one degree digit are required; shorter values read
            // as 0.
            if(index < 3)
            {
                return 0;
            }
            // ddmm.mmmm form: for example "4807.038" is 48 degrees plus 7.038/60.
            double degrees = int.Parse(value.Substring(0, index-2));
            double minutes = double.Parse(value.Substring(index - 2), CultureInfo.InvariantCulture);
            return degrees + minutes / 60;
        }

        /// <summary>
        /// Writes Coord value.
        /// </summary>
        /// <param name="value">Value to be written.</param>
        /// <param name="format">Value to be written.</param>
        public static string WriteCoord(double value, string format)
        {
            // The cast truncates toward zero, so negative values give negative degrees and
            // negative minutes.
            int degrees = (int)value;
            double minutes = (value - degrees) * 60;
            return String.Format(CultureInfo.InvariantCulture, format, degrees, minutes);
        }
    }
}
