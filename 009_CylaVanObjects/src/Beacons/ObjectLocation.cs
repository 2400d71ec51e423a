/*
 * Records where an object of a given type sits on a map identified by a GUID, as X, Y and Z
 * coordinates, and converts that record to and from a binary stream, TrboCommand parameters and a
 * database row. The database form packs the coordinates into one byte array called data, and
 * reading it accepts arrays that hold only X and Y. Equality by fields compares object id, object
 * type and map GUID but not coordinates.
 */
using System.Data.Common;
using GALVETIX.Lock;
using System.IO;
using System;
using BelneLin.Common;
using BelneLin.Database;


namespace CylaVan.Objects.Beacons
{
    public class ObjectLocation : ObjectBase
    {
        public int IDObject
        {
            get;
            set;
        }

        public ObjectType IDObjectType
        {
            get;
            set;
        }

        public double X
        {
            get;
            set;
        }

        public double Y
        {
            get;
            set;
        }

        public double Z
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only from outside; it is set only by a constructor or a Deserialize method.
        /// </summary>
        public Guid MapGuid
        {
            get { return m_guid; }
        }
        private Guid m_guid = System.Guid.Empty;

        public ObjectLocation()
        {
            X = 0;
            Y = 0;
            Z = 0;
            IDObject = 0;
            m_guid = System.Guid.Empty;
        }

        public ObjectLocation(int idObject, ObjectType idObjectType, Guid mapGuid, double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
            IDObject = idObject;
            IDObjectType = idObjectType;
            m_guid = mapGuid;
        }

        public ObjectLocation(System.IO.BinaryReader reader)
        {
            Deserialize(reader);
        }

        public ObjectLocation(System.Data.Common.DbDataReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Does not call base.Serialize and writes ID itself: four ints' worth of ID, type and
        /// object id (12 bytes), 16 GUID bytes, then three doubles, 52 bytes in all, read back in
        /// the same order.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                writer.Write(ID);
                writer.Write((int)IDObjectType);
                writer.Write(IDObject);
                writer.Write(m_guid.ToByteArray());
                writer.Write(X);
                writer.Write(Y);
                writer.Write(Z);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.ReadInt32();
                // The stored int is cast straight back to ObjectType, so the numbering of that
                // enum must stay stable for saved data.
                IDObjectType = (ObjectType)reader.ReadInt32();
                IDObject = reader.ReadInt32();
                m_guid = new System.Guid(reader.ReadBytes(16));
                X = reader.ReadDouble();
                Y = reader.ReadDouble();
                Z = reader.ReadDouble();
            }
        }
        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("objectType", (int)IDObjectType);
                cmd.AddParameter("objectId", IDObject);
                cmd.AddParameter("guid", m_guid.ToString());

                // The blob holds three doubles and a trailing true, 8 times 3 plus 1 = 25 bytes;
                // the database reader never reads that last byte.
                using (var ms = new MemoryStream())
                {
                    var wr = new System.IO.BinaryWriter(ms);
                    wr.Write(X);
                    wr.Write(Y);
                    wr.Write(Z);
                    wr.Write(true);
                    cmd.AddParameter("data", ms.ToArray());
                }
            }
        }
        public void Deserialize(DbDataReader reader)
        {
            ID = reader.GetInt32(reader.GetOrdinal("id"));
            IDObjectType = (ObjectType)reader.GetInt32(reader.GetOrdinal("ObjectType"));
            IDObject = reader.GetInt32(reader.GetOrdinal("ObjectID"));
            m_guid = new Guid(reader.GetString(reader.GetOrdinal("guid")));
            int iData = reader.GetOrdinal("data");

            // With a null blob the coordinates are not touched, so a location built from this row
            // keeps X, Y and Z at 0.
            if (reader.IsDBNull(iData))
            {
                return;
            }
            byte[] data = (byte[])reader[iData];

            using (var stream = new MemoryStream(data))
            using (var rd = new System.IO.BinaryReader(stream))
            {
                X = rd.ReadDouble();
                Y = rd.ReadDouble();
                // Example: a 16-byte blob gives X and Y only and leaves Z as it was; a 25-byte
                // blob written above passes the 24-byte test and Z is read. Fewer than 16 bytes
                // makes ReadDouble throw.
                if (data.Length >= (sizeof(double) * 3))
                {
                    Z = rd.ReadDouble();
                }
            }
        }
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.ObjectLocation;
            }
        }
        /// <summary>
        /// ID and coordinates are ignored, so two records for the same object, type and map count
        /// as equal wherever they sit; other types fall back to the base comparison.
        /// </summary>
        protected override bool EqualsByFields(IObjectBase<int> other)
        {
            var ol = other as ObjectLocation;

            if (ol != null)
            {
                return
                    ol.IDObject.Equals(IDObject) &&
                    ol.IDObjectType.Equals(IDObjectType) &&
                    ol.MapGuid.Equals(MapGuid);
            }
            return base.EqualsByFields(other);
        }
    }
}
