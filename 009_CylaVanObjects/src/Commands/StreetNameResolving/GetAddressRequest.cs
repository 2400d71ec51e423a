/*
 * Requests the address for a position given as latitude and longitude. The two values live in
 * backing fields that are exposed as read-write properties. They travel as two 8-byte doubles,
 * latitude first, 16 bytes in all. Deserialize must keep that order or the two values would swap.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.StreetNameResolving
{
    public class GetAddressRequest : RequestBase
    {
        private double m_latitude;
        private double m_longitude;

        public GetAddressRequest() { }

        public GetAddressRequest(double latitude, double longitude)
        {
            m_latitude = latitude;
            m_longitude = longitude;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqGetAddress; }
        }

        public double Latitude
        {
            get { return m_latitude; }
            set { m_latitude = value; }
        }

        public double Longitude
        {
            get { return m_longitude; }
            set { m_longitude = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_latitude);
            writer.Write(m_longitude);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Reads latitude first, matching the order of the writes in Serialize.
            m_latitude = reader.ReadDouble();
            m_longitude = reader.ReadDouble();
        }
    }
}
