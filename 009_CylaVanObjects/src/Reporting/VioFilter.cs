/*
 * Identifies a telemetry filter by profile type, type and ID, stores them as three Int32 values
 * and compares filters by those three values.
 */
using System.IO;
using BelneLin.Common;
using CylaVan.Objects.Telemetry;
using System.Text;

namespace CylaVan.Objects.Reporting
{
    public class VioFilter : ISerializableObject
    {
        public TLMProfileType ProfileType { get; set; }

        public TelemetryVioTypes VioType { get; set; }

        public int VioId { get; set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write((int)ProfileType);
            writer.Write((int)VioType);
            writer.Write(VioId);
        }

        public void Deserialize(BinaryReader reader)
        {
            ProfileType = (TLMProfileType)reader.ReadInt32();
            VioType = (TelemetryVioTypes)reader.ReadInt32();
            VioId = reader.ReadInt32();
        }

        /// <summary>
        /// Two filters are equal when all three values match; a null or non-VioFilter argument
        /// gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            VioFilter vio = obj as VioFilter;

            if (vio == null)
                return false;

            if (vio.ProfileType == this.ProfileType && vio.VioType == this.VioType && vio.VioId == this.VioId)
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            // Builds text such as "1_2_15" for profile type 1, type 2 and ID 15. Equal filters
            // therefore give equal strings and equal hash codes, which keeps hashing consistent
            // with Equals.
            var filterParams = new StringBuilder().Append((int)ProfileType);
            filterParams.Append("_").Append((int)VioType).Append("_").Append(VioId);
            return filterParams.ToString().GetHashCode();
        }
    }
        
}
