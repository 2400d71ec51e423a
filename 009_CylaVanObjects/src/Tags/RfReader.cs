/*
 * Represents an RF reader that may be linked to a radio through RadioId. It converts to and from a
 * binary stream and to and from a database row handled through a TrboCommand.
 */
using System;
using System.Data.Common;
using System.IO;

using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.Tags
{
    public class RfReader : ObjectBase
    {
        #region Constructors

        public RfReader()
        {
        }

        public RfReader(DbDataReader reader)
        {
            Deserialize(reader);
        }

        public RfReader(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #endregion

        #region Properties

        public int?   RadioId { get; set; }

        #endregion

        #region ObjectBase overrides

        public override BelneLin.Common.ObjectType ObjectType
        {
            get { return ObjectType.RfReader; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // Written with the nullable Int32 overload and read back with ReadNullableInt32, so
            // both sides must keep that pairing.
            writer.Write(RadioId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            RadioId = reader.ReadNullableInt32();
        }

        #endregion

        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("description", Description);
                // RadioId is passed as is, including null when no radio is linked.
                cmd.AddParameter("radioId", RadioId);
            }
        }

        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = (int)reader["id"];
                Name = (string)reader["name"];
                Description = reader.GetString(reader.GetOrdinal("description"));
                // A DBNull radioId leaves RadioId unchanged. For an object built by the
                // DbDataReader constructor that means null, but a reused instance that already has
                // a RadioId keeps its old value.
                if (reader["radioId"] != DBNull.Value)
                {
                    RadioId = (int)reader["radioId"];
                }
            }
        }
    }
}
