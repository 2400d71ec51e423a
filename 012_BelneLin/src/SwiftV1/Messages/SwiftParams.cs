using System.IO;
using BelneLin.Common;
using BelneLin.SwiftV1.Messages.GetSet;

namespace BelneLin.SwiftV1.Messages
{
    /// <summary>
    /// A Swift device's parameter block as stored and sent: the licence flags the device reports
    /// and the raw parameter bytes.
    /// </summary>
    public class SwiftParams : ISerializableObject
    {
        public SwiftParams() { }

        public SwiftParams(BinaryReader reader) => Deserialize(reader);

        public SwiftLicenseEnum License { get; set; } = SwiftLicenseEnum.NoLicense;
        public byte[] Data { get; set; } = new byte[0];

        /// <summary>
        /// A demo licence enables everything; otherwise the GPS tracker flag must be set and the
        /// demo must not have expired.
        /// </summary>
        public bool IsGPSTrackerEnabled()
        {
            if (License == SwiftLicenseEnum.Demo)
                return true;
            return (License & SwiftLicenseEnum.GpsTracker) != 0 && (License & SwiftLicenseEnum.ExpiredDemoLicense) == 0;
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write((uint)License);
            writer.Write(Data.Length);
            writer.Write(Data);
        }

        public void Deserialize(BinaryReader reader)
        {
            License = (SwiftLicenseEnum)reader.ReadUInt32();
            Data = reader.ReadBytes(reader.ReadInt32());
        }
    }
}
