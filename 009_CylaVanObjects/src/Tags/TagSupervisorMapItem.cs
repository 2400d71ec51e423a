/*
 * Holds the alarm settings of one supervisor as a map entry: the supervisor's ID plus its phone,
 * email and radio TagAlarm values, read from a database row or a binary stream.
 */
using System.Data.Common;
using System.IO;

using BelneLin.Common;

namespace CylaVan.Objects.Tags
{
    public class TagSupervisorMapItem : ISerializableObject
    {
        #region Properties

        public int SupervisorId { get; set; }
        
        public TagAlarm PhoneAlarms { get; set; }
        public TagAlarm EmailAlarms { get; set; }
        public TagAlarm RadioAlarms { get; set; }

        #endregion

        #region Constructors

        public TagSupervisorMapItem()
        {
        }

        public TagSupervisorMapItem(DbDataReader reader)
        {
            // Columns are cast directly, so a DBNull in any of them throws InvalidCastException.
            SupervisorId = (int)reader["supervisorId"];
            PhoneAlarms = (TagAlarm)reader["phoneAlarms"];
            EmailAlarms = (TagAlarm)reader["emailAlarms"];
            RadioAlarms = (TagAlarm)reader["radioAlarms"];
        }

        #endregion

        #region ISerializableObject implementation

        /// <summary>
        /// Four Int32 values, 16 bytes in all, written and read in the order ID, phone, email,
        /// radio.
        /// </summary>
        public void Serialize(BinaryWriter writer)
		{
			writer.Write(SupervisorId);
			writer.Write((int)PhoneAlarms);
			writer.Write((int)EmailAlarms);
			writer.Write((int)RadioAlarms);
		}

		public void Deserialize(BinaryReader reader)
		{
			SupervisorId = reader.ReadInt32();
			PhoneAlarms = (TagAlarm)reader.ReadInt32();
			EmailAlarms = (TagAlarm)reader.ReadInt32();
			RadioAlarms = (TagAlarm)reader.ReadInt32();
		}

        #endregion
    }
}
