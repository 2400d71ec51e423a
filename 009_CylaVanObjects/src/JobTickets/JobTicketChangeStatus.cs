/*
 * Records one status change of a job ticket: when it happened, the new status and descriptor, and
 * the device, dispatcher, comment and radio user involved. Each record can be written to or read
 * from a binary stream, turned into command parameters, or filled from a database row. The
 * database paths hold a lock on the object while they run. The collection appends every row
 * returned by sp_GetJobTicketsChangeStatus inside a write section and a change batch.
 */
using System.Data.Common;
using System.IO;

using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using GALVETIX.Time;

namespace CylaVan.Objects.JobTickets
{
    public class JobTicketChangeStatus : ObjectBase
    {
        public override ObjectType ObjectType => ObjectType.JobTicketChangeStatus;

        private int       m_jobId;
        private DateTimeEx m_changeTime;
        private JobStatus m_jobStatus;
        private int       m_jobStatusDescriptorId;
        /// <summary>
        /// Device, dispatcher and comment start as zero and empty strings, so a new record can be
        /// serialized without setting them. BinaryWriter.Write does not accept a null string.
        /// </summary>
        private int       m_deviceId = 0;
        private string    m_dispatcher = string.Empty;
        private string    m_comment = string.Empty;
        private int       m_radioUserId;

        public JobTicketChangeStatus()
        {
        }

        public JobTicketChangeStatus(DbDataReader reader)
        {
            Deserialize(reader);
        }

        public JobTicketChangeStatus(BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Sets only the identifier, and every other field keeps its default until assigned.
        /// </summary>
        public JobTicketChangeStatus(int id)
        {
            ID = id;
        }

        public int JobId
        {
            get { return m_jobId; }
            set { m_jobId = value; }
        }

        public DateTimeEx ChangeTime
        {
            get { return m_changeTime; }
            set { m_changeTime = value; }
        }

        public JobStatus Status
        {
            get { return m_jobStatus; }
            set { m_jobStatus = value; }
        }

        public int JobStatusDescriptorId
        {
            get { return m_jobStatusDescriptorId; }
            set { m_jobStatusDescriptorId = value; }
        }
        public int DeviceID
        {
            get { return m_deviceId; }
            set { m_deviceId = value; }
        }

        public string Dispatcher
        {
            get { return m_dispatcher; }
            set { m_dispatcher = value; }
        }

        public string Comment
        {
            get { return m_comment; }
            set { m_comment = value; }
        }

        public int RadioUserId
        {
            get { return m_radioUserId; }
            set { m_radioUserId = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);

            // The field order here must match Deserialize(BinaryReader). JobId and
            // JobStatusDescriptorId are not part of this sequence.
            m_changeTime.Write(writer);
            writer.Write((byte)m_jobStatus);
            writer.Write(m_deviceId);
            writer.Write(m_dispatcher);
            writer.Write(m_comment);
            writer.Write(m_radioUserId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            m_changeTime = reader.ReadDateTimeEx(false);
            m_jobStatus = (JobStatus)reader.ReadByte();
            m_deviceId = reader.ReadInt32();
            m_dispatcher = reader.ReadString();
            m_comment = reader.ReadString();
            m_radioUserId = reader.ReadInt32();
        }

        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();

                cmd.AddParameter("id", ID);
                // The parameter name here, without its "@" prefix, matches the column name read
                // back in Deserialize(DbDataReader).
                cmd.AddParameter("@jobTicketId", JobId);
                // The database receives the ServerDateTime form of the change time, and
                // Deserialize(DbDataReader) rebuilds the DateTimeEx from the changeTime column.
                cmd.AddParameter("changeTime", ChangeTime.ServerDateTime);
                cmd.AddParameter("jobStatus", (byte)m_jobStatus);
                cmd.AddParameter("deviceId", m_deviceId);
                cmd.AddParameter("dispatcher", m_dispatcher);
                cmd.AddParameter("comment", m_comment);
                cmd.AddParameter("radioUserId", m_radioUserId);
                cmd.AddParameter("jobStatusDescriptorId", m_jobStatusDescriptorId);
            }
        }

        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                // Columns are found by name through GetOrdinal, so their order in the result set
                // does not matter. A missing column throws, and so does a GetString or GetInt32
                // call on a null value.
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                JobId = reader.GetInt32(reader.GetOrdinal("jobTicketId"));
                ChangeTime = DateTimeEx.Deserialize(reader, "changeTime");
                m_jobStatus = (JobStatus)reader.GetByte(reader.GetOrdinal("jobStatus"));
                m_deviceId = reader.GetInt32(reader.GetOrdinal("deviceId"));
                m_dispatcher = reader.GetString(reader.GetOrdinal("dispatcher"));
                m_comment = reader.GetString(reader.GetOrdinal("comment"));
                m_radioUserId = reader.GetInt32(reader.GetOrdinal("radioUserId"));
                m_jobStatusDescriptorId = reader.GetInt32(reader.GetOrdinal("jobStatusDescriptorId"));
            }
        }
    }

    public class JobTicketChangeStatusCollection : ObjectCollectionBase<JobTicketChangeStatus>
    {
        public void LoadJobTicketsChangeStatus(TrboCommand cmd)
        {
            // Unlike the descriptor loader, this does not clear the collection, so existing items
            // stay and each call appends the returned rows again.
            BeginWrite();
            BeginMuchChanges();

            try
            {
                cmd.CommandText = "sp_GetJobTicketsChangeStatus";

                DbDataReader reader = cmd.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        JobTicketChangeStatus item = new JobTicketChangeStatus(reader);
                        Add(item);
                    }
                }
                finally
                {
                    // The reader is closed in finally, so a failing row still releases it before
                    // the change batch and write section end.
                    cmd.CloseReader();
                }
            }
            finally
            {
                EndMuchChanges();
                EndWrite();
            }
        }
    }
}
