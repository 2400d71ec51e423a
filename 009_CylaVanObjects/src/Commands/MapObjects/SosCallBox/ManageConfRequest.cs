/*
 * Sends configuration parameters to one SOS call box as a box number string followed by the
 * parameter strings.
 */
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.MapObjects.SosCallBox
{
    public class ManageConfRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SosCallBoxManageConf;
        string m_boxNumber = string.Empty;
        string[] m_parms = new string[] { };

        public string BoxNumber
        {
            get => m_boxNumber;
            set => m_boxNumber = value;
        }

        public string[] Parms
        {
            get => m_parms;
            set => m_parms = value;
        }

        public ManageConfRequest()
        {
        }

        public ManageConfRequest(string boxNumber, string[] parms)
        {
            m_boxNumber = boxNumber;
            m_parms = parms;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_boxNumber);
            // The array goes through a writer extension while the reading side uses
            // ReadListOfString, so both must share one layout.
            writer.Write(m_parms);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_boxNumber = reader.ReadString();
            // The list is turned back into an array to match the property type.
            m_parms = reader.ReadListOfString().ToArray();
        }
    }

}
