using System.IO;
using CylaVan.Objects.Map;
using BelneLin.Common;

namespace CylaVan.Objects.Devices
{
    /// <summary>
    /// Class which used for transport device alarm needed for view InfoWindow on alarm device popup
    /// </summary>
    public class DeviceAlarm : ISerializableObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceAlarm(GPSInfo gpsInfo, string alarmText, string deviceStatusName)
        {
            GpsInfo = gpsInfo;
            AlarmText = alarmText;
            DeviceStatusName = deviceStatusName;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceAlarm(BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Gets GpsInfo
        /// </summary>
        public GPSInfo GpsInfo { get; private set; }
        /// <summary>
        /// Gets AlarmText
        /// </summary>
        public string AlarmText { get; private set; }
        /// <summary>
        /// Gets DeviceStatusName
        /// </summary>
        public string DeviceStatusName { get; private set; }

        /// <summary>
        /// Serialize object to BinaryWriter
        /// </summary>
        /// <param name="writer"></param>
        public void Serialize(BinaryWriter writer)
        {
            // Writes GPS info first, then the alarm text, then the status name. Deserialize reads
            // them back in the same order, so any reordering must change both methods together.
            GpsInfo.Serialize(writer);
            // BinaryWriter.Write(string) throws on null, so AlarmText and DeviceStatusName must be
            // non-null before this object is serialized.
            writer.Write(AlarmText);
            writer.Write(DeviceStatusName);
        }

        /// <summary>
        /// Deserialize object from BinaryReader
        /// </summary>
        /// <param name="reader"></param>
        public void Deserialize(BinaryReader reader)
        {
            GpsInfo = new GPSInfo(reader);
            AlarmText = reader.ReadString();
            DeviceStatusName = reader.ReadString();
        }
    }
}
