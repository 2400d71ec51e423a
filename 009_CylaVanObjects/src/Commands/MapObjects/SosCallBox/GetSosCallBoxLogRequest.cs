/*
 * Asks for the log of one SOS call box, filtered by command types and subtypes. The box number is
 * sent as a string and each filter list through the string list writer extension, read back with
 * ReadListOfString in the same order.
 */
using BelneLin.Network;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Commands.MapObjects.SosCallBox
{
    public class GetSosCallBoxLogRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SosCallBoxGetLog;
        string m_boxNumber = string.Empty;
        /// <summary>
        /// Both filter lists start empty so Serialize has lists to write when the parameterless
        /// constructor is used.
        /// </summary>
        List<string> m_commandTypes = new List<string>();
        List<string> m_commandSubtypes = new List<string>();

        public string BoxNumber { get => m_boxNumber; set => m_boxNumber = value; }
        public List<string> CommandTypes { get => m_commandTypes; set => m_commandTypes = value; }
        public List<string> CommandSubtypes { get => m_commandSubtypes; set => m_commandSubtypes = value; }

        public GetSosCallBoxLogRequest()
        {
        }

        public GetSosCallBoxLogRequest(string boxNumber, List<string> commandTypes, List<string> commandSubtypes)
        {
            m_boxNumber = boxNumber;
            m_commandTypes = commandTypes;
            m_commandSubtypes = commandSubtypes;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_boxNumber);
            // Types are written before subtypes because Deserialize reads the first list into
            // CommandTypes.
            writer.Write(m_commandTypes);
            writer.Write(m_commandSubtypes);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_boxNumber = reader.ReadString();
            m_commandTypes = reader.ReadListOfString();
            m_commandSubtypes = reader.ReadListOfString();
        }
    }
}
