/*
 * Holds one beacon's position on one map: a beacon id, a map guid and X, Y, Z coordinates. It
 * converts that position to and from a binary stream, database command parameters and a database
 * reader row. The binary stream layout is an Int32 id, 16 guid bytes and three doubles. The
 * database form keeps the id and guid as separate values and packs the coordinates into a "data"
 * blob. Field equality looks only at the beacon id and the map guid, so two locations of the same
 * beacon on the same map are equal whatever their coordinates.
 */
using GALVETIX.Lock;
using System;
using System.Data.Common;
using System.IO;

using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.Beacons
{
    public class BeaconLocation : ObjectBase
    {
        private Int32 m_idBeacon;
        private Double m_x;
        private Double m_y;
        private Double m_z;
        private Guid m_guid = Guid.Empty;

        public Int32 IDBeacon 
        {
            get { return m_idBeacon; }
            set { m_idBeacon = value; }
        }

        public Double X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        public Double Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        public Double Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

        public Guid MapGuid 
        {
            get { return m_guid; }
        }

        public BeaconLocation() 
        {
            m_x = 0;
            m_y = 0;
            m_z = 0;
            m_idBeacon = 0;
            m_guid = Guid.Empty;
        }

        public BeaconLocation(Int32 idBeacon, Guid mapGuid, Double x, Double y, Double z) 
        {
            m_x = x;
            m_y = y;
            m_z = z;
            m_idBeacon = idBeacon;
            m_guid = mapGuid;
        }

        public BeaconLocation(BinaryReader reader) 
        {
            Deserialize(reader);
        }

        public BeaconLocation(DbDataReader reader) 
        {
            Deserialize(reader);
        }
        
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_idBeacon);
            // The guid goes out as its 16 raw bytes, and Deserialize(BinaryReader) reads exactly
            // 16 back. Both methods must keep the same field order, giving 4 + 16 + 24 = 44 bytes
            // per location.
            writer.Write(m_guid.ToByteArray());
            writer.Write(m_x);
            writer.Write(m_y);
            writer.Write(m_z);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_idBeacon = reader.ReadInt32();
            m_guid = new Guid(reader.ReadBytes(16));
            m_x = reader.ReadDouble();
            m_y = reader.ReadDouble();
            m_z = reader.ReadDouble();
        }

        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                // Clears any earlier parameters so a reused command carries only this location's
                // values.
                cmd.RemoveParameters();

                cmd.AddParameter("beaconId", m_idBeacon);
                // The guid is stored as its string form, which Deserialize(DbDataReader) parses
                // back with new Guid(string).
                cmd.AddParameter("guid", m_guid.ToString());

                using (var ms = new MemoryStream())
                {
                    var writer = new BinaryWriter(ms);
                    writer.Write(m_x);
                    writer.Write(m_y);
                    writer.Write(m_z);
                    // The blob holds three doubles and a trailing bool, 25 bytes in all.
                    // Deserialize(DbDataReader) reads only the doubles.
                    writer.Write(true);

                    cmd.AddParameter("data", ms.ToArray());
                }
            }
        }

        public void Deserialize(DbDataReader reader)
        {
            m_idBeacon = reader.GetInt32(reader.GetOrdinal("BeaconId"));
            m_guid = new Guid(reader.GetString(reader.GetOrdinal("guid")));

            Int32 dataOrdinal = reader.GetOrdinal("data");
            // With a null blob the method returns with the coordinates unchanged, which is 0 when
            // it is called from the reader constructor.
            if (reader.IsDBNull(dataOrdinal)) return;

            var data = (byte[])reader[dataOrdinal];
            using (var ms = new BinaryReader(new MemoryStream(data)))
            {
                m_x = ms.ReadDouble();
                m_y = ms.ReadDouble();
                // Z is read only when the blob has at least 24 bytes. A 16-byte blob sets X and Y
                // and leaves Z as it was, while the 25-byte blob from Serialize sets all three.
                if (data.Length >= 24)
                {
                    m_z = ms.ReadDouble();
                }
            }
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.BeaconLocation; }
        }

        protected override bool EqualsByFields(IObjectBase<int> other)
        {
            var otherLocation = other as BeaconLocation;
            if (otherLocation != null)
            {
                return otherLocation.IDBeacon.Equals(IDBeacon) && otherLocation.MapGuid.Equals(MapGuid);
            }

            // Any object that is not a BeaconLocation is compared by the base class rules.
            return base.EqualsByFields(other);
        }
    }
}
