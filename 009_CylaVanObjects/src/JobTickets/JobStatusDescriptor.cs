/*
 * Describes a job status as a named entry that carries a JobStatus value and an Action label, and
 * keeps a list of these loaded from the database. Each descriptor can be written to and read from
 * a binary stream, filled from a database row, or turned into command parameters. The two binary
 * methods must keep the same field order, and the two database methods must use the same names.
 * The collection refills itself from sp_GetJobStatusDescriptors and can supply an Unassigned
 * descriptor even when the database returned none.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.IO;
using System.Text;

using GALVETIX.Lock;
using GALVETIX.Localization;
using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.JobTickets
{
    public class JobStatusDescriptor : ObjectBase
    {
        public override ObjectType ObjectType => ObjectType.JobStatusDescriptor;

        public override string Name { get; set; }

        /// <summary>
        /// Defaults to empty rather than null, so Serialize(BinaryWriter) can write a new instance
        /// without Action being set first.
        /// </summary>
        public string Action { get; set; } = string.Empty;

        private JobStatus m_status;

        public JobStatusDescriptor()
        {
        }

        public JobStatusDescriptor(JobStatus status)
        {
            m_status = status;
        }

        public JobStatusDescriptor(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public JobStatusDescriptor(DbDataReader reader)
        {
            Deserialize(reader);
        }

        public JobStatus Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // Status is written as one byte after the base fields and before Action, and
            // Deserialize(BinaryReader) reads them back in the same order.
            writer.Write((byte)m_status);
            writer.Write(Action);
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            m_status = (JobStatus)reader.ReadByte();
            Action = reader.ReadString();
        }

        public override string ToString()
        {
            return Name;
        }

        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("description", Description);
                cmd.AddParameter("status", (byte)m_status);
                cmd.AddParameter("action", Action);
            }
        }

        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Name = reader.GetString(reader.GetOrdinal("name"));
                Description = reader.GetString(reader.GetOrdinal("description"));
                 m_status = (JobStatus)reader.GetByte(reader.GetOrdinal("status"));
                Action = reader.GetString(reader.GetOrdinal("action"));
                // A row with an empty action falls back to the name, so the descriptor still has a
                // label when only its name was stored.
                if(string.IsNullOrEmpty(Action))
                {
                    Action = Name;
                }
            }
        }
    }

    public class JobStatusDescriptorCollection : ObjectCollectionBase<JobStatusDescriptor>
    {
        public void LoadStatusDescriptor(TrboCommand cmd)
        {
            // The outer change batch also covers Clear. The finally blocks unwind in reverse
            // order: first the inner batch, then the write section, then the outer batch.
            BeginMuchChanges();

            try
            {
                this.Clear();
                BeginWrite();
                BeginMuchChanges();

                try
                {
                    cmd.CommandText = "sp_GetJobStatusDescriptors";

                    DbDataReader reader = cmd.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            JobStatusDescriptor item = new JobStatusDescriptor(reader);
                            Add(item);
                        }
                    }
                    finally
                    {
                        // Closing the reader in finally releases it even when a row fails to
                        // convert.
                        cmd.CloseReader();
                    }
                }
                finally
                {
                    EndMuchChanges();
                    EndWrite();
                }
            }
            finally
            {
                EndMuchChanges();
            }
        }

        public JobStatusDescriptor GetDefaultDescriptor()
        {
            // Find yields null when no descriptor has the Unassigned status. The fallback built
            // below is not added to the collection and keeps the default ID, so each such call
            // returns a new instance named from the localized enum value.
            JobStatusDescriptor descriptor = Find(d => d.Status == JobStatus.Unassigned);
            if(descriptor == null)
            {
                descriptor = new JobStatusDescriptor(JobStatus.Unassigned);
                descriptor.Name = EnumLocalizer2.Localize(JobStatus.Unassigned);
            }

            return descriptor;
        }
    }
}
