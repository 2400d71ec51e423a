using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GALVETIX.Lock;
using GALVETIX.Time;

namespace BelneLin.ExportData.Nmea
{
    /// <summary>
    /// Represents Nmea document.
    /// </summary>
    public class NmeaDocument
    {
        /// <summary>
        /// One lock shared by all writes, so lines from different threads are not interleaved.
        /// </summary>
        private static readonly object m_writeLock;

        /// <summary>
        /// Culture which is used to write values.
        /// </summary>
        public static CultureInfo Culture { get; private set; }

        /// <summary>
        /// Initializes static data.
        /// </summary>
        static NmeaDocument()
        {
            m_writeLock = new object();
            // Empty group separator and "." decimal keep numbers in NMEA field form.
            Culture = new CultureInfo(CultureInfo.InvariantCulture.Name);
            Culture.NumberFormat.NumberDecimalSeparator = ".";
            Culture.NumberFormat.NumberGroupSeparator = string.Empty;
        }

        /// <summary>
        /// Appends GPGGA line to nmea file with specified filename.
        /// </summary>
        /// <param name="fileName">Nmea file name.</param>
        /// <param name="dateTime">Time value.</param>
        /// <param name="latitude">Latitude value.</param>
        /// <param name="longitude">Longitude value.</param>
        public static string AddGPGGA(string fileName, DateTimeEx dateTime, double latitude, double longitude)
        {
            string text = CreateGPGGA(dateTime, latitude, longitude);
            AppendToFile(fileName, text);
            return text;
        }

        /// <summary>
        /// Appends GPGLL line to nmea file with specified filename.
        /// </summary>
        /// <param name="fileName">Nmea file name.</param>
        /// <param name="latitude">Latitude value.</param>
        /// <param name="longitude">Longitude value.</param>
        /// <param name="dateTime">Time value.</param>
        public static string AddGPGLL(string fileName, double latitude, double longitude, DateTimeEx dateTime)
        {
            string text = CreateGPGLL(latitude, longitude, dateTime);
            AppendToFile(fileName, text);
            return text;
        }

        /// <summary>
        /// Appends text to file.
        /// </summary>
        public static void AppendToFile(string fileName, string text)
        {
            try
            {
                // Any IO failure is swallowed, so a lost log line never reaches the caller.
                using (LockManager.Lock(m_writeLock))
                {
                    File.AppendAllText(fileName, text);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns Nmea filename by the specified parameters.
        /// </summary>
        /// <param name="directoryName">Directory name.</param>
        /// <param name="deviceName">Device name.</param>
        /// <param name="fileExtension">File extension.</param>
        /// <param name="dateTime">DateTime.</param>
        /// <returns>Nmea filename.</returns>
        public static string GetFileName(string directoryName, string deviceName, string fileExtension, DateTimeEx dateTime)
        {
            // One file per device per UTC day; for example "bus1_240315.nmea".
            string fileName = deviceName + "_" + dateTime.UtcDateTime.ToString("yyMMdd") + "." + fileExtension;
            fileName = Path.Combine(directoryName, fileName);
            return fileName;
        }

        /// <summary>
        /// Creates new GPGGA sentence.
        /// </summary>
        /// <param name="dateTime">Time value.</param>
        /// <param name="latitude">Latitude value.</param>
        /// <param name="longitude">Longitude value.</param>
        /// <returns>Formatted nmea text.</returns>
        public static string CreateGPGGA(DateTimeEx dateTime, double latitude, double longitude)
        {
            // The body is built without "$" so the checksum below covers only the characters
            // between "$" and "*".
            StringBuilder sb = new StringBuilder(256);
            sb.Append("GPGGA,");
            sb.Append(getTime(dateTime));
            sb.Append(getCoordinates(latitude, longitude));
            // Fix quality, satellite count, HDOP and altitude are fixed values, not measured ones.
            sb.Append("1,");
            sb.Append("04,");
            sb.Append("2.0,");
            sb.Append("000,");
            sb.Append("M,");
            sb.Append(",,,");
            // The checksum must be appended before the line break and the "$" prefix are added.
            sb.Append(CalcChecksum(sb.ToString()));
            sb.AppendLine();   
            return "$" + sb.ToString();
        }
        
        /// <summary>
        /// Creates new GPGLL sentence.
        /// </summary>
        /// <param name="latitude">Latitude value.</param>
        /// <param name="longitude">Longitude value.</param>
        /// <param name="dateTime">Time value.</param>
        /// <returns>Formatted nmea text.</returns>
        public static string CreateGPGLL(double latitude, double longitude, DateTimeEx dateTime)
        {
            StringBuilder sb = new StringBuilder(256);
            sb.Append("GPGLL,");
            sb.Append(getCoordinates(latitude, longitude));
            sb.Append(getTime(dateTime));
            // Status "A" marks the position as valid whatever the input.
            sb.Append("A");
            sb.Append(CalcChecksum(sb.ToString()));
            sb.AppendLine();    
            return "$" + sb.ToString();
        }
     
        /// <summary>
        /// Formats coordinates 
        /// </summary>
        /// <param name="latitude">Latitude.</param>
        /// <param name="longitude">Longitude.</param>
        /// <returns>Formatted coordinates.</returns>
        private static string getCoordinates(double latitude, double longitude)
        {
            StringBuilder sb = new StringBuilder();
            
            // Degrees are split from decimal minutes with sign dropped; hemisphere letters carry
            // the sign. For example -33.5 gives "3330.0000,S".
            int n = (int)(Math.Abs(latitude));
            double m = (Math.Abs(latitude) - n) * 60;
            string d = (latitude < 0 ? "S" : "N");
            sb.AppendFormat("{0}{1},{2},", n.ToString("00", Culture), m.ToString("00.0000", Culture), d);

            n = (int)(Math.Abs(longitude));
            m = (Math.Abs(longitude) - n) * 60;
            d = (longitude < 0 ? "W" : "E");
            // Longitude degrees are padded to three digits, latitude to two.
            sb.AppendFormat("{0}{1},{2},", n.ToString("000", Culture), m.ToString("00.0000", Culture), d);

            return sb.ToString();
        }

        /// <summary>
        /// Formats time.
        /// </summary>
        /// <param name="dateTime">DateTime.</param>
        /// <returns>Formatted DateTime.</returns>
        private static string getTime(DateTimeEx dateTime)
        {
            // Uses the current culture, unlike the coordinates, and "ff" gives hundredths.
            return dateTime.UtcDateTime.ToString("HHmmss.ff") + ",";
        }
        
        /// <summary>
        /// Calculates checksum
        /// </summary>
        /// <param name="s">Text.</param>
        /// <returns>Checksum</returns>
        public static string CalcChecksum(string s)
        {
            int checksum = 0;
            for (int i = 0; i < s.Length; i++)
            {
                checksum ^= s[i];
            }
            return string.Format("*{0:X2}", checksum);
        }
    }
}
