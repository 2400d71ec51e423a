/*
 * Defines a custom field, a key string and a FieldType on top of the ObjectBase id, name and
 * description. It moves the field between a binary stream, two kinds of database command and a
 * data reader row. Each conversion runs inside a LockManager.Lock scope on the instance. Two
 * fields are equal when their IDs match, and the hash code is the ID itself, so name, key and type
 * play no part in equality.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using CylaVan.Objects.Properties;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;

namespace CylaVan.Objects.CustomFields
{
    public class CustomField : ObjectBase, ISaveableToDatabase, IEquatable<CustomField>
    {
        public FieldType Type { get; set; }


        /// <summary>
        /// Every type except Text reports true.
        /// </summary>
        public bool HasPriority => Type != FieldType.Text;
        public string Key { get; set; } = string.Empty;


        public const string C_PLATE_NUMBER = "PLATE_NUMBER";
        public const string C_CAR_MAKE = "CAR_MAKE";
        public const string C_EMAIL = "EMAIL";
        public const string C_PHONE = "PHONE";
        public const string C_NAME = "NAME";
        public const string C_DESCRIPTION = "DESCRIPTION";


        public CustomField()
        {
        }

        public CustomField(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.CustomField; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                // Write(string) length-prefixes the key and ReadString consumes that prefix; Key
                // precedes the type byte in both directions.
                writer.Write(Key);
                writer.Write((byte) Type);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                Key = reader.ReadString();
                Type = (FieldType) reader.ReadByte();
            }
        }

        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                // Existing parameters are cleared first so a command reused across fields does not
                // keep the previous field's values. The SqlCommand overload below does not clear;
                // it only appends.
                cmd.RemoveParameters();

                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("description", Description);
                cmd.AddParameter("type", (byte) Type);
                cmd.AddParameter("fieldKey", Key);
            }
        }

        public void Serialize(SqlCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.Parameters.Add(new SqlParameter("id", ID));
                cmd.Parameters.Add(new SqlParameter("name", Name));
                cmd.Parameters.Add(new SqlParameter("description", Description));
                cmd.Parameters.Add(new SqlParameter("type", (byte) Type));
	            cmd.Parameters.Add(new SqlParameter("fieldKey", Key));
			}
		}

        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                // The typed getters need each column to be non-null and of the matching type; in
                // particular, the type column must come back as a byte for GetByte.
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Name = reader.GetString(reader.GetOrdinal("name"));
                Description = reader.GetString(reader.GetOrdinal("description"));
                Type = (FieldType) reader.GetByte(reader.GetOrdinal("type"));
	            Key = reader.GetString(reader.GetOrdinal("fieldKey"));
            }
        }

        public bool Equals(CustomField other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return ID == other.ID;
        }

        public override bool Equals(object obj)
        {
            // An object of any other type, or null, compares unequal.
            var field = obj as CustomField;
            if (field == null)
                return false;

            return Equals(field);
        }

        public override int GetHashCode()
        {
            return ID;
        }
    }
}
