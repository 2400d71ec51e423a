/*
 * Holds the filter settings for GPS fixes and applies them. It tests reported speed against a
 * limit, zeroes speeds below a correction threshold, tests accuracy, and checks altitude, latitude
 * and longitude against ranges. The speed, correction, accuracy, time-error and duplicate settings
 * belong to each instance. The range settings are static, so one set is shared by the whole
 * process. Instance settings can be stored as XML attributes or in two binary forms: a short one
 * and a full one. The static settings have their own XML pair, SerializeStatic and
 * DeserializeStatic. For every pair, the writer and the reader used have to match.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using BelneLin.Common;
using CylaVan.Objects.Map;

namespace CylaVan.Objects.Reports.Filters
{
    public class GPSCorrectParams : ISerializableObject, IEquatable<GPSCorrectParams>
    {
        private double m_speedCorrection;
        /// <summary>
        /// The field defaults are 150, 30 and 50. These are the same values SetDefaults restores.
        /// </summary>
        private double m_availableSpeed = 150;
        private int m_gpsTimeError = 30;
        private int m_gpsAccuracy = 50;
        private bool m_ignoreDuplicateLocation;

        /// <summary>
        /// Restores the values the fields start with. It does not touch the static range settings.
        /// </summary>
        public void SetDefaults()
        {
            AvailableSpeed = 150;
            SpeedCorrection = 0;
            GpsAccuracy = 50;
            GpsTimeError = 30;
            IgnoreDuplicateLocation = false;
        }
        /// <summary>
        /// Sets every instance check to 0 or false. With these values TestSpeed, CorrectSpeed and
        /// TestAccuracy let every value through unchanged.
        /// </summary>
        public void SetDisabled()
        {
            AvailableSpeed = 0;
            SpeedCorrection = 0;
            GpsAccuracy = 0;
            IgnoreDuplicateLocation = false;
            GpsTimeError = 0;
        }
        /// <summary>
        /// One shared instance with every check turned off, holding the same values SetDisabled
        /// gives.
        /// </summary>
        private static readonly GPSCorrectParams m_disabled = new GPSCorrectParams
                                                                  {
                                                                      AvailableSpeed = 0,
                                                                      SpeedCorrection = 0,
                                                                      GpsAccuracy = 0,
                                                                      IgnoreDuplicateLocation = false,
                                                                      GpsTimeError = 0
                                                                  };
        public static GPSCorrectParams Disabled => m_disabled;

        /// <summary>
        /// Anything below 0.01, negatives included, is stored and read as 0. The getter applies the
        /// floor again, so a value loaded straight into the field by Deserialize also reads as 0.
        /// For example, 0.005 reads as 0.
        /// </summary>
        public double AvailableSpeed
        {
            get => m_availableSpeed >= 0.01 ? m_availableSpeed : 0;
            set => m_availableSpeed = value >= 0.01 ? value : 0;
        }
        public double SpeedCorrection
        {
            get => m_speedCorrection >= 0.01 ? m_speedCorrection : 0;
            set => m_speedCorrection = value >= 0.01 ? value : 0;
        }

        public bool IgnoreDuplicateLocation
        {
            get => m_ignoreDuplicateLocation;
            set => m_ignoreDuplicateLocation = value;
        }

        public int GpsTimeError
        {
            get => m_gpsTimeError;
            set => m_gpsTimeError = value;
        }

        public int GpsAccuracy
        {
            get => m_gpsAccuracy;
            set => m_gpsAccuracy = value;
        }

        /// <summary>
        /// The static range settings below belong to the type and not to an instance. A change made
        /// here affects every caller of TestAltitude, TestLatitude and TestLongitude.
        /// </summary>
        private static bool m_analyzeAltitude = false;
        public static bool AnalyzeAltitude
        {
            get => m_analyzeAltitude;
            set => m_analyzeAltitude = value;
        }

        private static int m_altitudeMin = 0;

        public static int AltitudeMin
        {
            get => m_altitudeMin;
            set => m_altitudeMin = value;
        }

        private static int m_altitudeMax = 0;

        public static int AltitudeMax
        {
            get => m_altitudeMax;
            set => m_altitudeMax = value;
        }

        private static bool m_analyzeLatitude = false;

        public static bool AnalyzeLatitude
        {
            get => m_analyzeLatitude;
            set => m_analyzeLatitude = value;
        }

        private static int m_latitudeMin = 0;

        public static int LatitudeMin
        {
            get => m_latitudeMin;
            set => m_latitudeMin = value;
        }

        private static int m_latitudeMax = 0;

        public static int LatitudeMax
        {
            get => m_latitudeMax;
            set => m_latitudeMax = value;
        }

        private static bool m_analyzeLongitude = false;

        public static bool AnalyzeLongitude
        {
            get => m_analyzeLongitude;
            set => m_analyzeLongitude = value;
        }

        private static int m_longitudeMin = 0;

        public static int LongitudeMin
        {
            get => m_longitudeMin;
            set => m_longitudeMin = value;
        }

        private static int m_longitudeMax = 0;

        public static int LongitudeMax
        {
            get => m_longitudeMax;
            set => m_longitudeMax = value;
        }

        /// <summary>
        /// Copies the five instance fields directly from the source. The static range settings are
        /// not copied, because they are shared anyway.
        /// </summary>
        public void Update(GPSCorrectParams source)
        {
            m_availableSpeed = source.m_availableSpeed;
            m_speedCorrection = source.m_speedCorrection;
            m_gpsAccuracy = source.m_gpsAccuracy;
            m_gpsTimeError = source.m_gpsTimeError;
            m_ignoreDuplicateLocation = source.m_ignoreDuplicateLocation;
        }

        /// <summary>
        /// Both speeds are compared after scaling by 100 and truncating. So 150.004 and 150.009
        /// both give 15000 and count as equal.
        /// </summary>
        public bool Equals(GPSCorrectParams other)
        {
            return (int)(m_availableSpeed * 100) == (int)(other.m_availableSpeed * 100) &&
                   (int)(m_speedCorrection * 100) == (int)(other.m_speedCorrection * 100) &&
                   m_gpsAccuracy == other.m_gpsAccuracy &&
                   m_gpsTimeError == other.m_gpsTimeError &&
                   m_ignoreDuplicateLocation == other.m_ignoreDuplicateLocation;
        }

        public void Correct(GPSInfo info)
        {
            // The speed is widened to double for CorrectSpeed and narrowed back to float when
            // stored.
            info.Speed = (float)CorrectSpeed(info.Speed);
        }

        /// <summary>
        /// A limit that truncates to 0 after scaling by 100 turns the check off. Otherwise the
        /// check is strict: with a limit of 150, 149.9 passes and 150 fails.
        /// </summary>
        public bool TestSpeed(double speed)
        {
            if ((int)(m_availableSpeed * 100) == 0) return true;
            return speed < m_availableSpeed;
        }

        /// <summary>
        /// A threshold that truncates to 0 after scaling by 100 leaves the speed as it is. With a
        /// threshold of 3, 2.5 becomes 0 and 4 stays 4.
        /// </summary>
        public double CorrectSpeed(double speed)
        {
            if ((int)(m_speedCorrection * 100) == 0) return speed;
            return speed < m_speedCorrection ? 0 : speed;
        }

        /// <summary>
        /// Both a limit of 0 and a reported accuracy of 0 pass. Otherwise the check is strict: with
        /// a limit of 50, 49 passes and 50 fails.
        /// </summary>
        public bool TestAccuracy(int accuracy)
        {
            if (m_gpsAccuracy == 0 || accuracy == 0) return true;
            return accuracy < m_gpsAccuracy;
        }

        /// <summary>
        /// An altitude of 0 always passes. Otherwise both ends of the range are inclusive. The
        /// latitude and longitude tests are also inclusive but have no zero exception.
        /// </summary>
        public static bool TestAltitude(int altitude)
        {
            if (!m_analyzeAltitude || altitude == 0) return true;
            return altitude >= m_altitudeMin && altitude <= m_altitudeMax;
        }
        public static bool TestLatitude(double latitude)
        {
            if (!m_analyzeLatitude) return true;
            return latitude >= m_latitudeMin && latitude <= m_latitudeMax;
        }

        public static bool TestLongitude(double longitude)
        {
            if (!m_analyzeLongitude) return true;
            return longitude >= m_longitudeMin && longitude <= m_longitudeMax;
        }

        /// <summary>
        /// The XML attribute names differ from the field names. The speed correction is stored
        /// under "CorrectSpeed" and the time error under "GpsTimeAccuracy". Deserialize uses the
        /// same names.
        /// </summary>
        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AvailableSpeed", m_availableSpeed);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "CorrectSpeed", m_speedCorrection);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "IgnoreDuplicateLocation", m_ignoreDuplicateLocation);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "GpsAccuracy", m_gpsAccuracy);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "GpsTimeAccuracy", m_gpsTimeError);
        }

        /// <summary>
        /// Writes the shared range settings. These are separate from Serialize, so a node written
        /// by one method carries none of the other's attributes.
        /// </summary>
        public static void SerializeStatic(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AnalyzeAltitude", m_analyzeAltitude);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AltitudeMin", m_altitudeMin);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AltitudeMax", m_altitudeMax);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AnalyzeLatitude", m_analyzeLatitude);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LatitudeMin", m_latitudeMin);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LatitudeMax", m_latitudeMax);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "AnalyzeLongitude", m_analyzeLongitude);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LongitudeMin", m_longitudeMin);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "LongitudeMax", m_longitudeMax);
        }

        /// <summary>
        /// Each current field value serves as the default when its attribute is missing. bool.Parse
        /// and int.Parse throw FormatException on text that is present but malformed.
        /// </summary>
        public void Deserialize(XmlElement node)
        {
            m_availableSpeed = XmlHelper.TryGetAttributeDouble(node, "AvailableSpeed", m_availableSpeed);
            m_speedCorrection = XmlHelper.TryGetAttributeDouble(node, "CorrectSpeed", m_speedCorrection);
            m_ignoreDuplicateLocation = bool.Parse(XmlHelper.GetAttributeValue(node, "IgnoreDuplicateLocation", m_ignoreDuplicateLocation.ToString(CultureInfo.InvariantCulture)));
            m_gpsAccuracy = int.Parse(XmlHelper.GetAttributeValue(node, "GpsAccuracy", m_gpsAccuracy.ToString(CultureInfo.InvariantCulture)));
            m_gpsTimeError = int.Parse(XmlHelper.GetAttributeValue(node, "GpsTimeAccuracy", m_gpsTimeError.ToString(CultureInfo.InvariantCulture)));
        }
        public static void DeserializeStatic(XmlElement node)
        {
            m_analyzeAltitude = bool.Parse(XmlHelper.GetAttributeValue(node, "AnalyzeAltitude", m_analyzeAltitude.ToString(CultureInfo.InvariantCulture)));
            m_altitudeMin = int.Parse(XmlHelper.GetAttributeValue(node, "AltitudeMin", m_altitudeMin.ToString(CultureInfo.InvariantCulture)));
            m_altitudeMax = int.Parse(XmlHelper.GetAttributeValue(node, "AltitudeMax", m_altitudeMax.ToString(CultureInfo.InvariantCulture)));
            m_analyzeLatitude = bool.Parse(XmlHelper.GetAttributeValue(node, "AnalyzeLatitude", m_analyzeLatitude.ToString(CultureInfo.InvariantCulture)));
            m_latitudeMin = int.Parse(XmlHelper.GetAttributeValue(node, "LatitudeMin", m_latitudeMin.ToString(CultureInfo.InvariantCulture)));
            m_latitudeMax = int.Parse(XmlHelper.GetAttributeValue(node, "LatitudeMax", m_latitudeMax.ToString(CultureInfo.InvariantCulture)));
            m_analyzeLongitude = bool.Parse(XmlHelper.GetAttributeValue(node, "AnalyzeLongitude", m_analyzeLongitude.ToString(CultureInfo.InvariantCulture)));
            m_longitudeMin = int.Parse(XmlHelper.GetAttributeValue(node, "LongitudeMin", m_longitudeMin.ToString(CultureInfo.InvariantCulture)));
            m_longitudeMax = int.Parse(XmlHelper.GetAttributeValue(node, "LongitudeMax", m_longitudeMax.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The short form stores the speed limit as a UInt16, which drops the fraction: 150.7 is
        /// written as 150. The speed correction and the time error are not written here.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write((ushort)m_availableSpeed);
            writer.Write(m_ignoreDuplicateLocation);
            writer.Write(m_gpsAccuracy);
        }

        /// <summary>
        /// The full form adds the time error and the speed correction after the short form. It has
        /// to be read back with DeserializeFull.
        /// </summary>
        public void SerializeFull(BinaryWriter writer)
        {
            Serialize(writer);
            writer.Write(m_gpsTimeError);
            writer.Write(m_speedCorrection);
        }

        /// <summary>
        /// Reads only the short form. The time error and the speed correction keep their current
        /// values.
        /// </summary>
        public void Deserialize(BinaryReader reader)
        {
            m_availableSpeed = (double)reader.ReadUInt16();
            m_ignoreDuplicateLocation = reader.ReadBoolean();
            m_gpsAccuracy = reader.ReadInt32();
        }

        public void DeserializeFull(BinaryReader reader)
        {
            Deserialize(reader);
            m_gpsTimeError = reader.ReadInt32();
            m_speedCorrection = reader.ReadDouble();
        }
    }

}
