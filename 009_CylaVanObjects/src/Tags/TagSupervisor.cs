/*
 * Describes a person who receives tag alarms: a phone, an email, an optional radio ID, and a
 * separate TagAlarm setting for each of the three channels. It converts to and from a binary
 * stream and a database row. Whether the record counts as a supervisor or an emergency contact
 * depends only on RadioId.
 */
using System; 
using System.Data.Common;
using System.IO;

using GALVETIX.Lock;
using BelneLin.Helpers;
using BelneLin.Database;
using BelneLin.Extensions;
using BelneLin.Common;

namespace CylaVan.Objects.Tags
{
    public class TagSupervisor : ObjectBase
    {
        #region Constructors

        public TagSupervisor()
        {
        }

        public TagSupervisor(DbDataReader reader, ICrypter crypter)
        {
            Deserialize(reader, crypter);
        }

        public TagSupervisor(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #endregion

        #region Properties

        public string Phone { get; set; }

        public string Email { get; set; }

        public int? RadioId { get; set; }

        public TagAlarm PhoneAlarms { get; set; }
        public TagAlarm EmailAlarms { get; set; }
        public TagAlarm RadioAlarms { get; set; }

        #endregion

        #region ObjectBase overrides

        public override BelneLin.Common.ObjectType ObjectType
        {
            get { return ObjectType.TagSupervisor; }
        }

        /// <summary>
        /// Layout: base fields, phone, email, the nullable radio ID, then the phone, email and
        /// radio alarm settings as one Int32 each. Deserialize reads them in this order.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // Phone and Email start as null, and BinaryWriter.Write(string) throws on null, so
            // both must be set before serializing.
            writer.Write(Phone);
            writer.Write(Email);
            writer.Write(RadioId);
            writer.Write((int)PhoneAlarms);
            writer.Write((int)EmailAlarms);
            writer.Write((int)RadioAlarms);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            Phone = reader.ReadString();
            Email = reader.ReadString();
            RadioId = reader.ReadNullableInt32();
            PhoneAlarms = (TagAlarm)reader.ReadInt32();
            EmailAlarms = (TagAlarm)reader.ReadInt32();
            RadioAlarms = (TagAlarm)reader.ReadInt32();
        }

        #endregion

        public void Serialize(TrboCommand cmd, ICrypter crypter)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("phone", Phone);
                cmd.AddParameter("email", Email);
                cmd.AddParameter("radioId", RadioId);
                // The alarm settings are passed as TagAlarm values rather than cast to int as in
                // the binary form.
                cmd.AddParameter("phoneAlarms", PhoneAlarms);
                cmd.AddParameter("emailAlarms", EmailAlarms);
                cmd.AddParameter("radioAlarms", RadioAlarms);
            }
        }

        public void Deserialize(DbDataReader reader, ICrypter crypter)
        {
            using (LockManager.Lock(this))
            {
                ID = (int)reader["id"];
                Name = (string)reader["name"];
                Phone = reader.GetString(reader.GetOrdinal("phone"));
                Email = reader.GetString(reader.GetOrdinal("email"));
                // A DBNull radioId becomes null, which makes the record an emergency contact
                // rather than a supervisor.
                RadioId = (reader["radioId"] == DBNull.Value) ? (int?)null : (int)reader["radioId"];
                PhoneAlarms = (TagAlarm)reader["phoneAlarms"];
                EmailAlarms = (TagAlarm)reader["emailAlarms"];
                RadioAlarms = (TagAlarm)reader["RadioAlarms"];
            }
        }

        /// <summary>
        /// A record with RadioId set is a supervisor. IsEmergencyContact is the exact negation, so
        /// exactly one of the two is true.
        /// </summary>
        public bool IsSupervisor()
        {
            return RadioId != null;
        }
        public bool IsEmergencyContact()
        {
            return RadioId == null;
        }
    }
}
