/*
 * Returns the outcome of a parameter test as one length-prefixed string.
 */
using System.IO;

namespace CylaVan.Objects.Commands.ServerConfig
{
    public class TestServerParamResponse : ResponseBase
    {
        public string Info { get; set; } = string.Empty;

        protected override void OnSerialize(BinaryWriter writer)
        {
            // A null Info is written as an empty string, which avoids the exception Write throws
            // on null.
            writer.Write(Info ?? string.Empty);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            Info = reader.ReadString();
        }
    }
}
