/*
 * Requests information of a given type from one call box, sending the box id and then the info
 * type as strings in that order.
 */
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.MapObjects.SosCallBox
{
    public class RequestInfoRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SosCallBoxRequestInfo;
        /// <summary>
        /// Both strings default to empty so a request built with the parameterless constructor
        /// still serializes, since BinaryWriter.Write throws on null.
        /// </summary>
        string m_callBoxId = string.Empty;
        string m_infoType = string.Empty;

        public string CallBoxId { get => m_callBoxId; set => m_callBoxId = value; }
        public string InfoType { get => m_infoType; set => m_infoType = value; }

        public RequestInfoRequest()
        {
        }

        public RequestInfoRequest(string callBoxId, string infoType)
        {
            m_callBoxId = callBoxId;
            m_infoType = infoType;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_callBoxId);
            writer.Write(m_infoType);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_callBoxId = reader.ReadString();
            m_infoType = reader.ReadString();
        }
    }
}
