/*
 * Holds one job-ticket template with its default flag, priority, planned end time, escalation
 * settings, notification statuses, recipients, comment, custom field values and an optional tag
 * binding. Each value travels in two forms, a binary stream and a database row, and every
 * serialize and deserialize step runs under LockManager.Lock(this). The binary pair writes and
 * reads values in one fixed order, so a new value must be added at the same place in both. The
 * database form flattens lists into strings: statuses become packed byte numbers, custom fields
 * and the binding become XML, and recipients use their own XML form.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;
using CylaVan.Objects.Notification;


namespace CylaVan.Objects.JobTickets
{
    /// <summary>
    /// Class for storing job tickets template
    /// </summary>
    [Serializable]
    public class JobTicketTemplate : ObjectBase
    {
        public override ObjectType ObjectType => ObjectType.JobTicketTemplate;

        /// <summary>
        /// Restored from the is_default column and carried in the binary form.
        /// </summary>
        private bool m_isDefault;
        /// <summary>
        /// Marks template
        /// </summary>
        public bool IsDefault
        {
            get => m_isDefault;
            set => m_isDefault = value;
        }

        /// <summary>
        /// New templates start at Medium priority; the value is stored as a single byte in both
        /// forms.
        /// </summary>
        private JobPriority m_priority = JobPriority.Medium;

        public JobPriority Priority
        {
            get => m_priority;
            set => m_priority = value;
        }

        /// <summary>
        /// Stored as Ticks, an Int64 count of 100-nanosecond units; for example, 2 hours becomes
        /// 72,000,000,000.
        /// </summary>
        private TimeSpan m_endTimePlanned = TimeSpan.Zero;
        /// <summary>
        /// Planned end time
        /// </summary>
        public TimeSpan EndTimePlanned
        {
            get => m_endTimePlanned;
            set => m_endTimePlanned = value;
        }

        private TimeSpan m_escalationTime = TimeSpan.Zero;
        /// <summary>
        /// Escalation time
        /// </summary>
        public TimeSpan EscalationTime
        {
            get => m_escalationTime;
            set => m_escalationTime = value;
        }

        private bool m_escalationNotified;
        /// <summary>
        /// Possibility of escalation notification
        /// </summary>
        public bool EscalationNotified
        {
            get => m_escalationNotified;
            set => m_escalationNotified = value;
        }
        
        private bool m_notifyStatusChanged;
        /// <summary>
        /// Whether to send notification when the status is changed
        /// </summary>
        public bool NotifyStatusChanged
        {
            get => m_notifyStatusChanged;
            set => m_notifyStatusChanged = value;
        }

        /// <summary>
        /// A new template notifies on Completed and Reopened. Both deserializers clear this list
        /// and fill it only from stored data, so these defaults do not survive a load.
        /// </summary>
        private List<JobStatus> m_notifyJobStatus = new List<JobStatus>() { JobStatus.Completed, JobStatus.Reopened };
        /// <summary>
        /// Statuses to notify on
        /// </summary>
        public List<JobStatus> NotifyJobStatus
        {
            get => m_notifyJobStatus;
            set => m_notifyJobStatus = value;
        }

        /// <summary>
        /// Starts as an empty instance; the setter replaces the whole object that later
        /// serialization uses.
        /// </summary>
        private NotificationRecipients m_notifications = new NotificationRecipients();
        /// <summary>
        /// Subscribers to Notifications
        /// </summary>
        public NotificationRecipients Notifications
        {
            get => m_notifications;
            set => m_notifications = value;
        }
        
        /// <summary>
        /// Key is an integer, and Value pairs a name (Key) with a value (Value). The database XML
        /// stores these as the key, name and value attributes of each Field element.
        /// </summary>
        private Dictionary<int, KeyValuePair<string, string>> m_customFields = new Dictionary<int, KeyValuePair<string, string>>();        
        public Dictionary<int, KeyValuePair<string, string>> CustomFields => m_customFields;

        private string m_comment = string.Empty;

        /// <summary>
        /// Job ticket comment
        /// </summary>
        public string Comment
        {
            get => m_comment;
            set => m_comment = value;
        }

        /// <summary>
        /// Null means no binding; both serialized forms carry an explicit marker or an empty string
        /// for that case.
        /// </summary>
        private JobTicketBindInfo m_binding;
        /// <summary>
        /// Tag binding of the template fields
        /// </summary>
        public JobTicketBindInfo Binding
        {
            get => m_binding;
            set => m_binding = value;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public JobTicketTemplate()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reader">Data read from database</param>
        public JobTicketTemplate(DbDataReader reader) { Deserialize(reader); }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reader">Binary reader</param>
        public JobTicketTemplate(BinaryReader reader) { Deserialize(reader); }

        #region Serialization

        /// <summary>
        /// Serialization the object in the binary format
        /// </summary>
        /// <param name="writer">Object for binary recording</param>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                // Order after the base fields: default flag, comment, priority byte, planned end
                // ticks, status count and bytes, escalation ticks, escalation flag, recipients and
                // status-change flag. These are followed by the custom field count and entries,
                // then the binding marker with the binding.
                base.Serialize(writer);
                writer.Write(m_isDefault);
                writer.Write(m_comment);
                writer.Write((byte)(m_priority));
                writer.Write(m_endTimePlanned.Ticks);

                // This count is an Int32, unlike the UInt16 counts inside JobTicketBindInfo, and
                // Deserialize reads it with ReadInt32.
                writer.Write(m_notifyJobStatus.Count);
                foreach (var value in m_notifyJobStatus)
                {
                    writer.Write((byte)value);
                }
                writer.Write(m_escalationTime.Ticks);
                writer.Write(m_escalationNotified);
                m_notifications.Serialize(writer);
                writer.Write(m_notifyStatusChanged);

                writer.Write(m_customFields.Count);
                foreach (var m in m_customFields)
                {
                    writer.Write(m.Key);
                    writer.Write(m.Value.Key);
                    writer.Write(m.Value.Value);
                }

                // A leading boolean tells the reader whether binding data follows, which lets a
                // null binding survive the round trip.
                if(m_binding != null)
                {
                    writer.Write(true);
                    m_binding.Serialize(writer);
                }
                else
                {
                    writer.Write(false);
                }
            }
        }

        /// <summary>
        /// Deserialization the object from the binary format
        /// </summary>
        /// <param name="reader">Object for binary reading</param>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                m_isDefault = reader.ReadBoolean();
                m_comment = reader.ReadString();
                m_priority = (JobPriority)reader.ReadByte();
                m_endTimePlanned = new TimeSpan(reader.ReadInt64());

                // Each status is read back from one byte. The list is cleared first, so the stored
                // statuses replace the defaults.
                var count = reader.ReadInt32();
                m_notifyJobStatus.Clear();
                for (var i = 0; i < count; i++)
                {
                    m_notifyJobStatus.Add((JobStatus)reader.ReadByte());
                }
                m_escalationTime = new TimeSpan(reader.ReadInt64());
                m_escalationNotified = reader.ReadBoolean();
                m_notifications.Deserialize(reader);
                m_notifyStatusChanged = reader.ReadBoolean();

                var customFieldsCount = reader.ReadInt32();
                m_customFields.Clear();
                for (var i=0;i<customFieldsCount;i++)
                {
                    var key = reader.ReadInt32();
                    var name = reader.ReadString();
                    var val = reader.ReadString();
                    // Indexer assignment means a repeated key in the stream keeps the last entry
                    // instead of throwing.
                    m_customFields[key] = new KeyValuePair<string, string>(name, val);
                }

                // Mirrors the marker written by Serialize; false restores a null binding.
                if(reader.ReadBoolean())
                {
                    m_binding = new JobTicketBindInfo();
                    m_binding.Deserialize(reader);
                }
                else
                {
                    m_binding = null;
                }

            }
        }

        /// <summary>
        /// Serialization the object in the database format
        /// </summary>
        /// <param name="cmd">Command for working with the database</param>
        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                // Clears parameters from any earlier use of cmd before this template's parameters
                // are added.
                cmd.RemoveParameters();

                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("description", Description);
                cmd.AddParameter("comment", m_comment);
                cmd.AddParameter("priority", (byte)m_priority);
                cmd.AddParameter("endTimePlanned", m_endTimePlanned.Ticks);
                // Each status becomes the decimal text of its byte value. PackStr joins these into
                // one string, which UnpackStr splits again on load.
                var items = new string[m_notifyJobStatus.Count];
                for (var itemIndex = 0; itemIndex < m_notifyJobStatus.Count; itemIndex++)
                {
                    items[itemIndex] = ((byte)m_notifyJobStatus[itemIndex]).ToString();
                }
                cmd.AddParameter("notifyJobStatus", BelneLin.Common.StringHelper.PackStr(items));
                cmd.AddParameter("notifications", m_notifications.SerializeXml());
                cmd.AddParameter("escalationNotified", EscalationNotified);
                cmd.AddParameter("escalationTime", EscalationTime.Ticks);
                cmd.AddParameter("notifyStatusChanged", m_notifyStatusChanged);
                // With no custom fields, an empty string is stored, and the reader treats it as no
                // fields. Otherwise the shape is <Root><Field key="7" name="Room"
                // value="12B"/></Root>, with one Field per entry.
                if (m_customFields.Count > 0)
                {
                    var doc = new XElement("Root");
                    foreach (var m in m_customFields)
                    {
                        doc.Add(new XElement("Field",
                            new XAttribute("key", m.Key),
                            new XAttribute("name", m.Value.Key),
                            new XAttribute("value", m.Value.Value)));
                    }
                    cmd.AddParameter("customFields", doc.ToString());
                }
                else
                {
                    cmd.AddParameter("customFields", string.Empty);
                }

                // The binding is written under the root element returned by
                // MarkingXmlDocument("Binding") and stored as the document's OuterXml.
                if(m_binding != null)
                {
                    var doc = new XmlDocument();
                    var root = doc.MarkingXmlDocument("Binding");
                    m_binding.Serialize(root);
                    cmd.AddParameter("binding", doc.OuterXml);
                }
                else
                {
                    cmd.AddParameter("binding", string.Empty);
                }
            }
        }

        /// <summary>
        /// Deserialization the object from the database format
        /// </summary>
        /// <param name="reader">Data read from database</param>
        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Name = reader.GetString(reader.GetOrdinal("name"));
                Description = reader.GetString(reader.GetOrdinal("description"));
                // Convert.ToBoolean accepts the column value as a bool or a number, where a
                // nonzero number reads as true.
                m_isDefault = Convert.ToBoolean(reader["is_default"]);
                m_comment = reader.GetString(reader.GetOrdinal("comment"));
                m_priority = (JobPriority)reader.GetByte(reader.GetOrdinal("priority"));
                m_endTimePlanned = new TimeSpan(reader.GetInt64(reader.GetOrdinal("endTimePlanned")));
                // Each unpacked item must be decimal text that fits in a byte, or Convert.ToByte
                // throws.
                var jobStatus = BelneLin.Common.StringHelper.UnpackStr(reader.GetString(reader.GetOrdinal("notifyJobStatus")));
                m_notifyJobStatus.Clear();
                for (var i = 0; i < jobStatus.Count(); i++)
                {
                    m_notifyJobStatus.Add((JobStatus)Convert.ToByte(jobStatus[i]));
                }
                var notificationData = reader.GetString(reader.GetOrdinal("notifications"));
                m_notifications.DeserializeXml(notificationData);
                EscalationNotified = reader.GetBoolean(reader.GetOrdinal("escalationNotified"));
                EscalationTime = new TimeSpan(reader.GetInt64(reader.GetOrdinal("escalationTime")));
                NotifyStatusChanged = reader.GetBoolean(reader.GetOrdinal("notifyStatusChanged"));
                var customFields = reader.GetString(reader.GetOrdinal("customFields"));
                m_customFields.Clear();
                // An empty column leaves the dictionary empty. Otherwise every descendant of the
                // root is read as CustomJobTicketField.Parse reads it: a missing key is stored
                // under 0 and a repeated key keeps the last pair.
                if (!string.IsNullOrEmpty(customFields))
                {                    
                    var doc = XElement.Parse(customFields);
                    foreach (var el in doc.Descendants())
                    {                    
                        var key = int.Parse(el.Attribute("key")?.Value ?? "0");
                        var name = el.Attribute("name")?.Value ?? String.Empty;
                        var val = el.Attribute("value")?.Value ?? String.Empty;
                        m_customFields[key] = new KeyValuePair<string, string>(name, val);
                    }
                }

                var binding = reader.GetString(reader.GetOrdinal("binding"));
                // Whitespace-only text counts as no binding. Otherwise the document element, the
                // same root that Serialize filled, is handed to JobTicketBindInfo.Deserialize.
                if(!string.IsNullOrWhiteSpace(binding))
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(binding);

                    m_binding = new JobTicketBindInfo();
                    m_binding.Deserialize(doc.DocumentElement);
                }
                else
                {
                    m_binding = null;
                }
            }
        }
#endregion // Serialization

    }
}
