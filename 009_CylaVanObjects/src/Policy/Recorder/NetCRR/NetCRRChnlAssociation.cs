/*
 * Links a recorder station ID to a channel number. The pair is stored as a length-prefixed string
 * followed by a 32-bit integer, and Deserialize reads the two values back in that order.
 */
using System.IO;

namespace CylaVan.Objects.Policy.Recorder.NetCRR
{
    public class NetCRRChnlAssociation
    {
        private int m_chnl;

        public int Channel
        {
            get
            {
                return m_chnl;
            }
            set
            {
                m_chnl = value;
            }
        }

        public string StationID
        {
            get
            {
                return m_stationId;
            }
            set
            {
                m_stationId = value;
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so Serialize can write it for a default
        /// instance.
        /// </summary>
        private string m_stationId = string.Empty;

        public NetCRRChnlAssociation()
        {
        }

        /// <summary>
        /// Takes the station first and the channel second, the same order they are stored in.
        /// </summary>
        public NetCRRChnlAssociation(string stationId, int chnl)
        {
            m_stationId = stationId;
            m_chnl = chnl;
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_stationId);
            writer.Write(m_chnl);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_stationId = reader.ReadString();
            m_chnl = reader.ReadInt32();
        }
    }
}
