/*
 * Models one dispatcher job ticket: its status, performing device, assigned radios and radio
 * groups, planned, actual and escalation times, notification settings and numbered custom fields.
 * Text is kept twice: RawText holds a template with %NAME% placeholders, and the Description
 * getter expands it on each read from the priority, planned end time and custom fields. A ticket
 * is copied either to a binary stream or to database command parameters. Each Deserialize method
 * must read exactly what its Serialize counterpart writes, in the same order. Both serialization
 * paths and the Description getter run inside LockManager.Lock(this). Static helpers check and
 * generate ticket numbers shaped like #A00000.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;
using CylaVan.Objects.Notification;
using CylaVan.Objects.Properties;
using GALVETIX.Time;

namespace CylaVan.Objects.JobTickets
{
    /// <summary>
    /// ID and Name come from ObjectBase; Description, ObjectType and the binary Serialize and
    /// Deserialize override its members.
    /// </summary>
    public class JobTicket : ObjectBase
    {
        /// <summary>
        /// Данные до выполнения задачи
        /// </summary>
        public string RawText { get; set; } = string.Empty;

        /// <summary>
        /// Статус задачи
        /// </summary>
        private JobStatus m_jobStatus;
        /// <summary>
        /// Идентификатор дескриптора статуса
        /// </summary>
        private int m_jobStatusDescriptorId;

        /// <summary>
        /// Номер устройства, выполняющего задачу
        /// </summary>
        private int m_deviceId;

        /// <summary>
        /// Выбранные радиоустройства
        /// </summary>
        private Dictionary<int, State3> m_assignedRadios = new Dictionary<int, State3>(1);
        /// <summary>
        /// Идентификаторы групп, закрепленных за заданием
        /// </summary>
        private List<int> m_assignedRadioGroups = new List<int>(1);

        /// <summary>
        /// Комментарий
        /// </summary>
        private string m_comment = string.Empty;
        /// <summary>
        /// Диспетчер задачи
        /// </summary>
        private string m_dispatcher = string.Empty;

        /// <summary>
        /// Идентификатор диспетчера задачи
        /// </summary>
        private int m_dispatcherId;

        /// <summary>
        /// Флаг истечения срока выполнения задачи
        /// </summary>
        private bool m_isExpired;

        /// <summary>
        /// Приориетет задачи
        /// </summary>
        private JobPriority m_priority = JobPriority.Medium;

        /// <summary>
        /// Планируемая дата завершения
        /// </summary>
        private DateTimeEx m_endTimePlanned = DateTimeEx.MinValue;

        /// <summary>
        /// Время создания задачи
        /// </summary>
        private DateTimeEx m_creationTime = DateTimeEx.MinValue;

        /// <summary>
        /// Время изменения статуса "В работе","Выполняется" и т.п.
        /// </summary>
        private DateTimeEx m_startTime = DateTimeEx.MinValue;

        /// <summary>
        /// Время завершения
        /// </summary>
        private DateTimeEx m_endTime = DateTimeEx.MinValue;

        /// <summary>
        /// Время эскалации
        /// </summary>
        private DateTimeEx m_escalationTime = DateTimeEx.MinValue;

        /// <summary>
        /// Отправлено ли оповещение об эскалации
        /// </summary>
        private bool m_escalationNotified;

        /// <summary>
        /// Флаг необходимости печати
        /// </summary>
        private bool m_printable;

        /// <summary>
        /// Флаг необходимости отображения уведомления об изменении статуса
        /// </summary>
        private bool m_notifyStatusChanged;

        /// <summary>
        /// Статусы, при которых отображается уведомление об изменении статуса
        /// </summary>
        private List<JobStatus> m_notifyJobStatus = new List<JobStatus> { JobStatus.Created, JobStatus.Waiting };

        /// <summary>
        /// Настройки уведомления об изменении задачи
        /// </summary>
        private NotificationRecipients m_notifications = new NotificationRecipients();

        /// <summary>
        /// Тип объекта
        /// </summary>
        public override ObjectType ObjectType => ObjectType.JobTicket;

        /// <summary>
        /// Создает объект
        /// </summary>
        public JobTicket()
        {
        }

        /// <summary>
        /// Создает объект и заполняет данными
        /// </summary>
        public JobTicket(DbDataReader reader)
        {
            // The reader must already be on a row that carries every column named in
            // Deserialize(DbDataReader); a missing column makes GetOrdinal throw.
            Deserialize(reader);
        }

        /// <summary>
        /// Инициализирует новый экземпляр объекта
        /// </summary>
        public JobTicket(BinaryReader reader)
        {
            // The stream must be positioned at data written by Serialize(BinaryWriter), because
            // fields are read back purely by position.
            Deserialize(reader);
        }

        /// <summary>
        /// Создает объект и инициализирует его
        /// </summary>
        public JobTicket(int id)
        {
            // Only ID is set, so every other member keeps its initializer: Priority is Medium,
            // NotifyJobStatus holds Created and Waiting, and every time is DateTimeEx.MinValue.
            ID = id;
        }

        /// <summary>
        /// Создает объект и заполняет данными из шаблона
        /// </summary>
        public JobTicket(JobTicketTemplate template)
        {
            // The template's offsets become absolute times counted from now, so each ticket built
            // from the template gets fresh deadlines; status, device and dispatcher keep their
            // defaults.
            ID = 0;
            Priority = template.Priority;
            // Going through the Description setter stores the template text as RawText, so its
            // placeholders stay unexpanded until Description is read.
            Description = template.Description;
            // A zero span leaves the time at MinValue, which the rest of the class treats as not
            // set; a two-hour span applied at 10:00 gives an EndTimePlanned of 12:00.
            if (template.EndTimePlanned != TimeSpan.Zero)
                EndTimePlanned = DateTimeEx.Now.Add(template.EndTimePlanned);
            EscalationNotified = template.EscalationNotified;
            if (template.EscalationTime != TimeSpan.Zero)
                EscalationTime = DateTimeEx.Now.Add(template.EscalationTime);
            NotifyStatusChanged = template.NotifyStatusChanged;
            // Clearing first replaces the default Created and Waiting entries instead of merging
            // the template's list into them.
            NotifyJobStatus.Clear();
            NotifyJobStatus.AddRange(template.NotifyJobStatus);
            Notifications.UpdateProperties(template.Notifications);
            // Entries go into this ticket's own dictionary, so later adds or removals here leave
            // the template's dictionary unchanged.
            CustomFields.Clear();
            foreach (var customField in template.CustomFields)
                CustomFields.Add(customField.Key, new KeyValuePair<string, string>(customField.Value.Key, customField.Value.Value));
            Comment = template.Comment;
        }

        /// <summary>
        /// Статус задачи
        /// </summary>
        public JobStatus Status
        {
            get { return m_jobStatus; }
            set { m_jobStatus = value; }
        }

        /// <summary>
        /// Идентификатор дескриптора статуса
        /// </summary>
        public int JobStatusDescriptorId
        {
            get { return m_jobStatusDescriptorId; }
            set { m_jobStatusDescriptorId = value; }
        }

        /// <summary>
        /// Номер устройства, выполняющего задачу
        /// </summary>
        public int DeviceID
        {
            get { return m_deviceId; }
            set { m_deviceId = value; }
        }

        /// <summary>
        /// Есть ли исполнители в задаче
        /// </summary>
        public bool HasPerformer => DeviceID != 0;

        /// <summary>
        /// Задача выполнена
        /// </summary>
        public bool IsCompleted => (m_jobStatus == JobStatus.Completed);

        /// <summary>
        /// Задача отменена
        /// </summary>
        public bool IsCancelled => (m_jobStatus == JobStatus.Cancelled);

        /// <summary>
        /// Радиоустройства, выбранные для задачи
        /// </summary>
        public Dictionary<int, State3> AssignedRadios
        {
            // The getter hands out the live dictionary; JobTicketCollection.LoadJobTickets adds
            // the performer's device to it directly.
            get { return m_assignedRadios; }
            set { m_assignedRadios = value; }
        }

        /// <summary>
        /// Идентификаторы групп, закрепленных за заданием
        /// </summary>
        public List<int> AssignedRadioGroups
        {
            get { return m_assignedRadioGroups; }
            set { m_assignedRadioGroups = value; }
        }

        /// <summary>
        /// Комментарий
        /// </summary>
        public string Comment
        {
            get { return m_comment; }
            set { m_comment = value; }
        }

        /// <summary>
        /// Диспетчер задачи
        /// </summary>
        public string Dispatcher
        {
            get { return m_dispatcher; }
            set { m_dispatcher = value; }
        }

        /// <summary>
        /// Идентификатор диспетчера задачи
        /// </summary>
        public int DispatcherID
        {
            get { return m_dispatcherId; }
            set { m_dispatcherId = value; }
        }

        /// <summary>
        /// Получает или задает признак истечения срока исполнения задачи
        /// </summary>
        public bool IsExpired
        {
            get { return m_isExpired; }
            set { m_isExpired = value; }
        }

        /// <summary>
        /// Приоритет задачи
        /// </summary>
        public JobPriority Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }

        /// <summary>
        /// Планируемая дата завершения
        /// </summary>
        public DateTimeEx EndTimePlanned
        {
            get { return m_endTimePlanned; }
            set { m_endTimePlanned = value; }
        }

        /// <summary>
        /// Время создания задачи
        /// </summary>
        public DateTimeEx CreationTime
        {
            get { return m_creationTime; }
            set { m_creationTime = value; }
        }

        /// <summary>
        /// Время изменения статуса "В работе","Выполняется" и т.п.
        /// </summary>
        public DateTimeEx StartTime
        {
            get { return m_startTime; }
            set { m_startTime = value; }
        }

        /// <summary>
        /// Время завершения
        /// </summary>
        public DateTimeEx EndTime
        {
            get { return m_endTime; }
            set { m_endTime = value; }
        }

        /// <summary>
        /// Время эскалации
        /// </summary>
        public DateTimeEx EscalationTime
        {
            get { return m_escalationTime; }
            set { m_escalationTime = value; }
        }

        /// <summary>
        /// Получает или задает признак того, что оповещение об эскалации задачи было отправлено 
        /// </summary>
        public bool EscalationNotified
        {
            get { return m_escalationNotified; }
            set { m_escalationNotified = value; }
        }

        /// <summary>
        /// Получает или задает признак необходимости печати задачи
        /// </summary>
        public bool Printable
        {
            get { return m_printable; }
            set { m_printable = value; }
        }

        /// <summary>
        /// Флаг необходимости отображения уведомления об изменении статуса
        /// </summary>
        public bool NotifyStatusChanged
        {
            get { return m_notifyStatusChanged; }
            set { m_notifyStatusChanged = value; }
        }

        /// <summary>
        /// Статусы, при которых отображается уведомление об изменении статуса
        /// </summary>
        public List<JobStatus> NotifyJobStatus
        {
            get { return m_notifyJobStatus; }
            set { m_notifyJobStatus = value; }
        }

        /// <summary>
        /// Возвращает, есть ли радиоустройства/группы радиоустройств, закрепленные за заданием
        /// </summary>
        public bool IsAnyRecipient => (m_assignedRadios.Count > 0 || m_assignedRadioGroups.Count > 0);

        /// <summary>
        /// Настройки уведомления об изменении задачи
        /// </summary>
        public NotificationRecipients Notifications
        {
            get { return m_notifications; }
            set { m_notifications = value; }
        }

        /// <summary>
        /// Радиопользователь, присоединившийся к MCX треку
        /// </summary>
        private int m_radioUserId;
        /// <summary>
        /// Радиопользователь, присоединившийся к MCX треку
        /// </summary>
        public int RadioUserId
        {
            get { return m_radioUserId; }
            set { m_radioUserId = value; }
        }

        /// <summary>
        /// Настраиваемые поля
        /// </summary>
        private readonly Dictionary<int, KeyValuePair<string, string>> m_customFields = new Dictionary<int, KeyValuePair<string, string>>();
        /// <summary>
        /// Настраиваемые поля
        /// </summary>
        public Dictionary<int, KeyValuePair<string, string>> CustomFields => m_customFields;

        /// <summary>
        /// Вывод значения
        /// </summary>
        public override string Description
        {
            get
            {
                // The expansion runs under the same LockManager.Lock(this) as the serialization
                // methods.
                using (LockManager.Lock(this))
                {
                    // Each read starts again from RawText, so the result reflects current values
                    // and the stored template itself is never altered; %PRIORITY% gets the
                    // localized priority name.
                    string s = RawText.Replace(@"%PRIORITY%", EnumLocalizer2.Localize(Priority));
                    // MinValue means no planned end, and then all three date placeholders become
                    // the Resources.No text instead of a formatted value.
                    if (EndTimePlanned != DateTimeEx.MinValue)
                    {
                        // The date uses the day and abbreviated month followed by a dot in
                        // Resources.Culture, while %TIME% uses the short time pattern with no
                        // culture argument.
                        s = s.Replace(@"%DATE%", EndTimePlanned.ToString("d MMM.", Resources.Culture));
                        s = s.Replace(@"%TIME%", EndTimePlanned.ToString("t"));
                        s = s.Replace(@"%TIMEZONE%", EndTimePlanned.GetCurrentTimeZoneAbbreviation());
                    }
                    else
                    {
                        s = s.Replace(@"%DATE%", Resources.No);
                        s = s.Replace(@"%TIME%", Resources.No);
                        s = s.Replace(@"%TIMEZONE%", Resources.No);
                    }
                    // Custom field names match placeholders without regard to case, so both %Addr%
                    // and %ADDR% are replaced. Every occurrence is replaced, and the search resumes
                    // after the inserted value, so placeholders inside a value stay as they are.
                    foreach (var customField in CustomFields)
                    {
                        string name = @"%" + customField.Value.Key + @"%";
                        int index = 0;
                        while ((index = s.IndexOf(name, index, StringComparison.InvariantCultureIgnoreCase)) >= 0)
                        {
                            s = s.Remove(index, name.Length).Insert(index, customField.Value.Value);
                            // Moving past the inserted value still makes progress when the value
                            // is empty, since the placeholder itself was removed. Example: with s
                            // "%A% and %A%" and value "1", the first match at 0 gives "1 and %A%",
                            // index becomes 1, and the next match is found at 6. The skipping
                            // holds only within one field: a later field scans again from 0, so
                            // its placeholder inside an earlier field's value is replaced.
                            index += customField.Value.Value.Length;
                        }
                    }
                    return s;
                }
            }
            // The setter stores text as is and only the getter expands it, so reading Description
            // and writing it back replaces the template with already expanded text.
            set { RawText = value; }
        }

        /// <summary>
        /// Regex для проверки формата номера задачи
        /// </summary>
        private static Regex regex = new Regex(@"^#([A-Z]|[a-z])\d{5}$");

        /// <summary>
        /// Сериализовать в поток
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            // The write order below is the binary format; Deserialize(BinaryReader) reads the same
            // fields in the same order, so any field added, removed or moved must change both
            // methods together.
            using (LockManager.Lock(this))
            {
                writer.Write(ID);
                // BinaryWriter.Write(string) throws on null, so Name, Comment, Dispatcher, RawText
                // and each custom field name and value must be non-null here.
                writer.Write(Name);
                // Enums are written as one byte, so status, priority and radio state values must
                // fit in 0 to 255.
                writer.Write((byte)m_jobStatus);
                writer.Write(m_deviceId);
                writer.Write(m_comment);
                writer.Write(m_dispatcher);
                writer.Write(m_dispatcherId);
                writer.Write((byte)m_priority);
                writer.Write(m_endTimePlanned);
                writer.Write(m_creationTime);
                writer.Write(m_startTime);
                writer.Write(m_endTime);
                writer.Write(m_isExpired);
                writer.Write(m_printable);
                // Each collection is written as an Int32 count followed by its entries, which
                // tells the reader where the collection ends.
                writer.Write(m_notifyJobStatus.Count);
                foreach (JobStatus js in m_notifyJobStatus)
                {
                    writer.Write((byte)js);
                }
                writer.Write(m_assignedRadios.Count);
                foreach (KeyValuePair<int, State3> assignedRadio in m_assignedRadios)
                {
                    writer.Write(assignedRadio.Key);
                    writer.Write((byte)assignedRadio.Value);
                }
                writer.Write(m_assignedRadioGroups.Count);
                foreach (int assignedRadioGroup in m_assignedRadioGroups)
                {
                    writer.Write(assignedRadioGroup);
                }
                writer.Write(m_escalationTime);
                writer.Write(m_escalationNotified);
                // NotificationRecipients writes its own block in the middle of the stream, and
                // Deserialize calls its reader at the same point.
                m_notifications.Serialize(writer);
                writer.Write(m_notifyStatusChanged);
                writer.Write(m_radioUserId);
                writer.Write(m_customFields.Count);
                foreach (var customField in m_customFields)
                {
                    writer.Write(customField.Key);
                    writer.Write(customField.Value.Key);
                    writer.Write(customField.Value.Value);
                }
                // Only RawText goes into the stream, not the expanded Description, so placeholders
                // survive a round trip.
                writer.Write(m_jobStatusDescriptorId);
                writer.Write(RawText);
            }
        }

        /// <summary>
        /// Десериализировать из потока
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            // Assignments mirror Serialize(BinaryWriter) one for one; reading a field out of turn
            // would shift every later field.
            using (LockManager.Lock(this))
            {
                ID = reader.ReadInt32();
                Name = reader.ReadString();
                m_jobStatus = (JobStatus)reader.ReadByte();
                m_deviceId = reader.ReadInt32();
                m_comment = reader.ReadString();
                m_dispatcher = reader.ReadString();
                m_dispatcherId = reader.ReadInt32();
                m_priority = (JobPriority)reader.ReadByte();
                m_endTimePlanned = reader.ReadDateTimeEx(false);
                m_creationTime = reader.ReadDateTimeEx(false);
                m_startTime = reader.ReadDateTimeEx(false);
                m_endTime = reader.ReadDateTimeEx(false);
                m_isExpired = reader.ReadBoolean();
                m_printable = reader.ReadBoolean();
                int notifyJobStatusCount = reader.ReadInt32();
                // Lists and dictionaries are cleared before filling, so deserializing into a used
                // instance replaces its entries rather than appending to them.
                m_notifyJobStatus.Clear();
                for (int i = 0; i < notifyJobStatusCount; ++i)
                {
                    m_notifyJobStatus.Add((JobStatus)reader.ReadByte());
                }
                int deviceCount = reader.ReadInt32();
                m_assignedRadios.Clear();
                for (int i = 0; i < deviceCount; i++)
                {
                    int device = reader.ReadInt32();
                    var state = (State3)reader.ReadByte();
                    // The indexer lets a repeated device ID overwrite the earlier state instead of
                    // throwing, so the last entry wins.
                    m_assignedRadios[device] = state;
                }
                int deviceGroupCount = reader.ReadInt32();
                m_assignedRadioGroups.Clear();
                for (int i = 0; i < deviceGroupCount; i++)
                {
                    m_assignedRadioGroups.Add(reader.ReadInt32());
                }
                m_escalationTime = reader.ReadDateTimeEx(false);
                m_escalationNotified = reader.ReadBoolean();
                // The existing NotificationRecipients instance is refilled in place rather than
                // replaced.
                m_notifications.Deserialize(reader);
                m_notifyStatusChanged = reader.ReadBoolean();
                m_radioUserId = reader.ReadInt32();
                int customFieldsCount = reader.ReadInt32();
                m_customFields.Clear();
                for (int i = 0; i < customFieldsCount; i++)
                {
                    int id = reader.ReadInt32();
                    string iName = reader.ReadString();
                    string iValue = reader.ReadString();
                    // Repeated custom field keys follow the same last-entry-wins rule.
                    m_customFields[id] = new KeyValuePair<string, string>(iName, iValue);
                }
                m_jobStatusDescriptorId = reader.ReadInt32();
                RawText = reader.ReadString();
            }
        }

        /// <summary>
        /// Сериализовать в базу данных
        /// </summary>
        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                // Parameters are cleared first so the same command can be reused across tickets
                // without stale or duplicate parameters.
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                // The description column receives the expanded text from the getter, while rawText
                // at the end keeps the template; Deserialize(DbDataReader) reads both.
                cmd.AddParameter("description", Description);
                cmd.AddParameter("jobStatus", (byte)m_jobStatus);
                cmd.AddParameter("deviceId", m_deviceId);
                cmd.AddParameter("comment", m_comment);
                cmd.AddParameter("dispatcher", m_dispatcher);
                cmd.AddParameter("dispatcherId", m_dispatcherId);
                cmd.AddParameter("priority", (byte)m_priority);
                cmd.AddParameter("isExpired", m_isExpired);
                cmd.AddParameter("printable", m_printable);
                // Each time goes through SerializeNullable with MinValue as the sentinel, the same
                // value Deserialize passes to DeserializeNullable.
                m_creationTime.SerializeNullable(cmd, "creationTime", DateTimeEx.MinValue);
                m_startTime.SerializeNullable(cmd, "startTime", DateTimeEx.MinValue);
                m_endTimePlanned.SerializeNullable(cmd, "endTimePlanned", DateTimeEx.MinValue);
                m_endTime.SerializeNullable(cmd, "endTime", DateTimeEx.MinValue);
                EscalationTime.SerializeNullable(cmd, "escalationTime", DateTimeEx.MinValue);
                // Statuses are stored as their numeric byte values in decimal text, packed into
                // one string with PackStr and split again with UnpackStr on load.
                var notifyJobStatus = new string[m_notifyJobStatus.Count];
                for(int i = 0; i < m_notifyJobStatus.Count; ++i)
                {
                    notifyJobStatus[i] = ((byte) m_notifyJobStatus[i]).ToString();
                }
                cmd.AddParameter("notifyJobStatus", notifyJobStatus.PackStr());
                var assignedRadios = new string[m_assignedRadios.Count];
                for (int i = 0; i < m_assignedRadios.Count; i++)
                {
                    // Each radio becomes "id|state" with the state as an integer, so device 42
                    // with a state of numeric value 1 gives "42|1".
                    assignedRadios[i] = m_assignedRadios.ElementAt(i).Key + "|" + (int)m_assignedRadios.ElementAt(i).Value;
                }
                cmd.AddParameter("assignedRadios", assignedRadios.PackStr());
                var assignedRadioGroups = new string[m_assignedRadioGroups.Count];
                for (int i = 0; i < m_assignedRadioGroups.Count; i++)
                {
                    assignedRadioGroups[i] = m_assignedRadioGroups[i].ToString();
                }
                cmd.AddParameter("assignedRadioGroups", assignedRadioGroups.PackStr());
                cmd.AddParameter("notifications", m_notifications.SerializeXml());
                cmd.AddParameter("escalationNotified", EscalationNotified);
                cmd.AddParameter("notifyStatusChanged", m_notifyStatusChanged);
                cmd.AddParameter("radioUserId", m_radioUserId);
                // Custom fields are stored as XML: a Root element holding one Field per entry with
                // key, name and value attributes, such as key 5, name Addr, value Main. With no
                // fields an empty string is stored, which Deserialize skips.
                if (m_customFields.Count > 0)
                {
                    var customFields = new XElement("Root");
                    foreach (var customField in m_customFields)
                    {
                        customFields.Add(new XElement("Field", new XAttribute("key", customField.Key),
                            new XAttribute(@"name", customField.Value.Key), new XAttribute(@"value", customField.Value.Value)));
                    }
                    cmd.AddParameter("customFields", customFields.ToString());
                }
                else
                    cmd.AddParameter("customFields", string.Empty);
                cmd.AddParameter("jobStatusDescriptorId", m_jobStatusDescriptorId);
                cmd.AddParameter("rawText", RawText);
            }
        }

        /// <summary>
        /// Десериализовать из базы данных
        /// </summary>
        public void Deserialize(DbDataReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.GetInt32(reader.GetOrdinal("id"));
                Name = reader.GetString(reader.GetOrdinal("name"));
                // Setting Description puts the description column into RawText for now; the end of
                // this method overwrites it from the rawText column.
                Description = reader.GetString(reader.GetOrdinal("description"));
                m_jobStatus = (JobStatus)reader.GetByte(reader.GetOrdinal("jobStatus"));
                m_deviceId = reader.GetInt32(reader.GetOrdinal("deviceId"));
                m_comment = reader.GetString(reader.GetOrdinal("comment"));
                m_dispatcher = reader.GetString(reader.GetOrdinal("dispatcher"));
                m_dispatcherId = reader.GetInt32(reader.GetOrdinal("dispatcherId"));
                m_priority = (JobPriority)reader.GetByte(reader.GetOrdinal("priority"));
                m_endTimePlanned = DateTimeEx.DeserializeNullable(reader, "endTimePlanned", DateTimeEx.MinValue);
                m_creationTime = DateTimeEx.DeserializeNullable(reader, "creationTime", DateTimeEx.MinValue);
                m_startTime = DateTimeEx.DeserializeNullable(reader, "startTime", DateTimeEx.MinValue);
                m_endTime = DateTimeEx.DeserializeNullable(reader, "endTime", DateTimeEx.MinValue);
                m_isExpired = reader.GetBoolean(reader.GetOrdinal("isExpired"));
                m_printable = reader.GetBoolean(reader.GetOrdinal("printable"));
                // Each packed entry is parsed with Convert.ToByte, so a non-numeric entry throws
                // FormatException and stops the load.
                var notifyJobStatuses = reader.GetString(reader.GetOrdinal("notifyJobStatus")).UnpackStr();
                m_notifyJobStatus.Clear();
                for (int i = 0; i < notifyJobStatuses.Count(); i++)
                    m_notifyJobStatus.Add((JobStatus)Convert.ToByte(notifyJobStatuses[i]));
                var devices = reader.GetString(reader.GetOrdinal("assignedRadios")).UnpackStr();
                m_assignedRadios.Clear();
                foreach (string device in devices)
                {
                    // Entries are either "id|state" or a bare id, and the bare form gets
                    // State3.On: "17" loads as device 17 On, while "17|1" takes state 1.
                    if (device.Contains('|'))
                    {
                        string[] idState = device.Split('|');
                        int id = Convert.ToInt32(idState[0]);
                        var state = (State3)Convert.ToInt32(idState[1]);
                        m_assignedRadios[id] = state;
                    }
                    else
                    {
                        int id = Convert.ToInt32(device);
                        m_assignedRadios[id] = State3.On;
                    }
                }
                var deviceGroups = reader.GetString(reader.GetOrdinal("assignedRadioGroups")).UnpackStr();
                m_assignedRadioGroups.Clear();
                for (int i = 0; i < deviceGroups.Count(); i++)
                    m_assignedRadioGroups.Add(Convert.ToInt32(deviceGroups[i]));
                string xmlNotifications = reader.GetString(reader.GetOrdinal("notifications"));
                m_notifications.DeserializeXml(xmlNotifications);
                EscalationNotified = reader.GetBoolean(reader.GetOrdinal("escalationNotified"));
                // Escalation time checks IsDBNull itself and uses MinValue for a NULL column.
                EscalationTime = reader.IsDBNull(reader.GetOrdinal("escalationTime")) ? DateTimeEx.MinValue : DateTimeEx.Deserialize(reader, "escalationTime");
                NotifyStatusChanged = reader.GetBoolean(reader.GetOrdinal("notifyStatusChanged"));
                m_radioUserId = reader.GetInt32(reader.GetOrdinal("radioUserId"));
                var xmlCustomFields = reader.GetString(reader.GetOrdinal("customFields"));
                m_customFields.Clear();
                // An empty string, as written when there were no fields, leaves CustomFields
                // empty.
                if (!string.IsNullOrEmpty(xmlCustomFields))
                {
                    var customFields = XElement.Parse(xmlCustomFields);
                    // Descendants visits every element below Root at any depth. A missing key
                    // attribute gives key 0 and a missing name or value gives an empty string,
                    // while a non-numeric key makes int.Parse throw.
                    foreach (var element in customFields.Descendants())
                    {
                        int key = int.Parse(element.Attribute("key")?.Value ?? @"0");
                        string name = element.Attribute(@"name")?.Value ?? string.Empty;
                        string value = element.Attribute(@"value")?.Value ?? string.Empty;
                        m_customFields[key] = new KeyValuePair<string, string>(name, value);
                    }
                }
                m_jobStatusDescriptorId = reader.GetInt32(reader.GetOrdinal("jobStatusDescriptorId"));
                string sRawText = reader.GetString(reader.GetOrdinal("rawText"));
                // When rawText is empty, RawText is taken from the Description getter. At this
                // point the getter expands placeholders in the description column using the
                // priority, planned end and custom fields already loaded; otherwise the stored
                // template replaces the text set earlier.
                if (string.IsNullOrEmpty(sRawText))
                    RawText = Description;
                else
                    RawText = sRawText;
            }
        }

        /// <summary>
        /// Проверка корректности номера задачи
        /// </summary>
        public static bool IsNameCorrect(string id)
        {
            // The pattern requires '#', one ASCII letter of either case and exactly five digits,
            // so "#b01234" passes and "#AB1234" fails; a null id makes IsMatch throw.
            return regex.IsMatch(id);
        }
        /// <summary>
        /// Генерация номера задачи
        /// </summary>
        public static string GenerateJobID(string lastJobID)
        {
            // The fallback "#A00000" is returned for any input that is not seven characters long
            // or fails the checks below; lastJobID must not be null.
            string result = @"#A00000";
            if (lastJobID.Length == result.Length)
            {
                char ch = lastJobID.ElementAt(1);
                // Only '#', an uppercase letter and a non-negative number in the last five
                // characters are accepted, so a lowercase "#a00005", which IsNameCorrect accepts,
                // restarts at "#A00000".
                if ('#' == lastJobID.First() && char.IsLetter(ch) && char.IsUpper(ch) && int.TryParse(new string(lastJobID.Skip(2).ToArray()), out var number) && number >= 0)
                {
                    // For example, "#A00041" gives "#A00042", "#C99999" moves to the next letter
                    // as "#D00000", and "#Z99999" wraps to "#A00000".
                    if (number < 99999) number++;
                    else
                    {
                        if (ch == 'Z') ch = 'A';
                        else ch = (char)(ch + 1);
                        number = 0;
                    }
                    // D5 pads the number back to five digits, so 42 becomes 00042.
                    result = @"#" + ch + number.ToString(@"D5");
                }
            }
            return result;
        }
    }
}
