using System.IO;

namespace CylaVan.Objects.Swift
{
    /// <summary>
    /// How many Swift trackers the licence allows, by feature.
    /// </summary>
    public class SwiftLicenseCounter
    {
        public int GPSTracker { get; private set; }

        public int MotionDetection { get; private set; }

        public void Update(int gpsTracker, int motionDetection)
        {
            GPSTracker = gpsTracker;
            MotionDetection = motionDetection;
        }

        public void Update(SwiftLicenseCounter source) => Update(source.GPSTracker, source.MotionDetection);

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(GPSTracker);
            writer.Write(MotionDetection);
        }

        public void Deserialize(BinaryReader reader) => Update(reader.ReadInt32(), reader.ReadInt32());
    }
}
