/*
 * Identifies a route by service ID, agent name and station name, which are set once by a
 * constructor and exposed read-only. The binary form is the 16 bytes of the Guid followed by the
 * two length-prefixed strings. The BinaryReader constructor reads them back in that same order.
 */
using System;
using System.IO;

using BelneLin.Common;

namespace BelneLin.Status
{
    #region RouteInfo

    public class RouteInfo : ISerializableObject
    {
        #region Private constructors and fields

        private string m_agentName;
        private string m_stationName;
        private Guid m_serviceId = Guid.Empty;

        #endregion

        #region Serialization

        public RouteInfo(Guid serviceId, string agentName, string stationName)
        {
            m_serviceId = serviceId;
            m_agentName = agentName;
            m_stationName = stationName;
        }

        public RouteInfo(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #endregion

        #region Interface Properties

        public Guid ServiceId
        {
            get { return m_serviceId; }
        }

        public string AgentName
        {
            get { return m_agentName; }
        }

        public string StationName
        {
            get { return m_stationName; }
        }

        #endregion

        #region ISerializableObject Members

        public void Serialize(BinaryWriter writer)
        {
            // ToByteArray always yields 16 bytes, which is the amount Deserialize reads back with
            // ReadBytes(16).
            writer.Write(m_serviceId.ToByteArray());
            // BinaryWriter.Write(string) throws on null, so both names must be set before
            // serializing.
            writer.Write(m_agentName);
            writer.Write(m_stationName);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_serviceId = new Guid(reader.ReadBytes(16));
            m_agentName = reader.ReadString();
            m_stationName = reader.ReadString();
        }
        #endregion
    }
    #endregion
}
