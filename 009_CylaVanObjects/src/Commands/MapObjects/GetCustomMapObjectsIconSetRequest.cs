/*
 * Asks for the icon set of one custom image type, sent as a single byte.
 */
using System.IO;
using CylaVan.Objects.Map;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.MapObjects
{
    public class GetCustomMapObjectsIconSetRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GetCustomMapObjectsIconSet;
        /// <summary>
        /// Defaults to MapObject, so a request built with the parameterless constructor asks for
        /// map object icons.
        /// </summary>
        public CustomImageType CustomImageType { get; set; } = CustomImageType.MapObject;

        public GetCustomMapObjectsIconSetRequest()
        {

        }

        public GetCustomMapObjectsIconSetRequest(CustomImageType customImageType)
        {
            this.CustomImageType = customImageType;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // The byte cast keeps only the low eight bits, so only enum values from 0 to 255
            // round-trip.
            writer.Write((byte)CustomImageType);
        }

        public override void Deserialize(BinaryReader reader)
        {
            CustomImageType = (CustomImageType)reader.ReadByte();
        }
    }
}
