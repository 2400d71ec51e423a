/*
 * Returns a parameter value as one length-prefixed string. The value starts empty so that an unset
 * response still serializes.
 */
using System.IO;

namespace CylaVan.Objects.Commands.ServerConfig
{
    public class GetServerParamResponse : ResponseBase
    {
        public string ParamValue { get; set; } = string.Empty;

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(ParamValue);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            ParamValue = reader.ReadString();
        }
    }
}
