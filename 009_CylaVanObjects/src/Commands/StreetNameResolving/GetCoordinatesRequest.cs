/*
 * Requests coordinates for a free-text address. The text can only be set through the constructor,
 * since the property has just a getter. BinaryWriter sends it as one length-prefixed string.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.StreetNameResolving
{
    public class GetCoordinatesRequest : RequestBase
    {
        /// <summary>
        /// Defaults to empty, so the parameterless constructor used before Deserialize still holds
        /// a writable value.
        /// </summary>
        private string m_text = string.Empty;

        public GetCoordinatesRequest (){}
        public GetCoordinatesRequest(string text)
        {
            m_text = text;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqGetCoordinates; }
        }

        public string Text
        {
            get { return m_text; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_text);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_text = reader.ReadString();
        }
    }
}
