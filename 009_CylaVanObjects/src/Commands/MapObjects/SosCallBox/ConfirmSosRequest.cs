/*
 * Confirms an SOS on one call box, whose id string is the only payload.
 */
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.MapObjects.SosCallBox
{
    public class ConfirmSosRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SosCallBoxConfirmSos;

        /// <summary>
        /// Starts empty so Serialize writes an empty string when no id was given; a null id would
        /// make BinaryWriter.Write throw.
        /// </summary>
        string m_callBoxId = string.Empty;

        public ConfirmSosRequest() { }
        public ConfirmSosRequest(string callboxId)
        {
            m_callBoxId = callboxId;
        }

        public string CallBoxId { get => m_callBoxId; set => m_callBoxId = value; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_callBoxId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_callBoxId = reader.ReadString();
        }
    }
}
