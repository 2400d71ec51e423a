/*
 * Holds a beacon map record (ID, name, map GUID, version and type) and converts it between a
 * binary stream, a database row and TrboCommand parameters. The binary pair writes the base fields
 * first, then the version, the GUID bytes and the type, and reads them back in the same order, so
 * the two must change together. The database reader takes the version from a column, but the
 * command writer sends only name, GUID text and type.
 */
using System.Data.Common;
using BelneLin.Common;
using GALVETIX.Lock;
using System;
using System.IO;
using BelneLin.Database;

namespace CylaVan.Objects.Beacons
{
    public class BeaconMap : ObjectBase
    {
        public Guid MapGuid
        {
            get { return m_mapGuid; }
            set { m_mapGuid = value; }
        }
        private Guid m_mapGuid;

        public int Version
        {
            get { return m_version; }
            set { m_version = value; }
        }
        /// <summary>
        /// Stays 1 unless one of the Deserialize methods reads another value; the four-argument
        /// constructor leaves it at 1.
        /// </summary>
        private int m_version = 1;

        public int BeaconMapType
        {
            get { return m_beaconMapType; }
            set { m_beaconMapType = value; }
        }
        private int m_beaconMapType = 1024;

        public BeaconMap()
        {

        }

        public BeaconMap(int id, string name, Guid guid, int mapType)
        {
            ID = id;
            Name = name;
            m_mapGuid = guid;
            m_beaconMapType = mapType;
        }
        
        public BeaconMap(System.IO.BinaryReader reader)
        {
            Deserialize(reader);
        }
        
        public BeaconMap(System.Data.Common.DbDataReader reader)
        {
            Deserialize(reader);
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(m_version);
            // Guid.ToByteArray always yields 16 bytes, which is why Deserialize reads exactly 16
            // back.
            writer.Write(m_mapGuid.ToByteArray());
            writer.Write(m_beaconMapType);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            m_version = reader.ReadInt32();
            m_mapGuid = new System.Guid(reader.ReadBytes(16));
            m_beaconMapType = reader.ReadInt32();
        }
        /// <summary>
        /// Earlier parameters are removed first so a reused command carries only these three;
        /// neither ID nor version is sent.
        /// </summary>
        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();
                cmd.AddParameter("name", Name);
                cmd.AddParameter("guid", m_mapGuid.ToString());
                cmd.AddParameter("bType", m_beaconMapType);
            }
        }
        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Name = reader.GetString(reader.GetOrdinal("name"));
                // The guid column holds text that the Guid constructor parses, and text in a wrong
                // format makes it throw.
                m_mapGuid = new Guid(reader.GetString(reader.GetOrdinal("guid")));
                m_version = reader.GetInt32(reader.GetOrdinal("version"));
                m_beaconMapType = reader.GetInt32(reader.GetOrdinal("type"));
            }
        }
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.BeaconMap;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
