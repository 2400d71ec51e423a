/*
 * Records a device status change as a notification carrying device, user, severity, status name
 * and caption, time, position, and optional comments and extended note. It is written to and read
 * from a binary stream in one fixed field order. The caption is shown after ISO-date conversion,
 * and the converted text is cached until the caption is set again. Static DefaultDisplayFilter
 * decides which status changes appear by default, and ordering between these messages follows
 * their Date.
 */
using System.Linq;
using CylaVan.DeviceWorkflow;
using CylaVan.Objects.Map;
using BelneLin.Common;
using BelneLin.Logic.Utils;
using BelneLin.Reporting;
using GALVETIX.Time;
using System;
using System.Data.Common;
using System.IO;
using GALVETIX.Lock;

namespace CylaVan.Objects.Messages
{
    public class NotifyChangeStatusMessage : ObjectBase<Int64>
    {
        private Int64 m_notifyId;

        public Int64 NotifyID
        {
            get { return m_notifyId; }
            set { m_notifyId = value; }
        }

        private Int32 m_deviceId;

        public Int32 DeviceID
        {
            get { return m_deviceId; }
            set { m_deviceId = value; }
        }

        private String m_deviceName;

        public String DeviceName
        {
            get { return m_deviceName; }
            set { m_deviceName = value; }
        }

        private Int32 m_userId = -1;

        public Int32 UserID
        {
            get { return m_userId; }
            set { m_userId = value; }
        }

        private String m_userName = String.Empty;

        public String UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        /// <summary>
        /// Keeps the caption as received; the converted form lives in m_modifiedText, and a null
        /// there means the conversion is redone on the next read of StatusCaption.
        /// </summary>
        private String m_statusCaption;
        private String m_modifiedText;

        public String StatusCaption
        {
            get
            {
                // An empty converted result does not count as cached, so it is recomputed on each
                // read.
                if (!String.IsNullOrEmpty(m_modifiedText))
                    return m_modifiedText;
                else
                {
                    m_modifiedText = UnitConverter.ReplaceIsoDate(m_statusCaption, false);

                    return m_modifiedText;
                }
            }
            // Trims the stored caption and clears the cache so the next read converts the new
            // text.
            set { m_statusCaption = value.Trim(); m_modifiedText = null; }
        }

        public String RawStatusCaption
        {
            get
            {
                return m_statusCaption;
            }
        }

        private String m_statusName;

        public String StatusName
        {
            get { return m_statusName; }
            set { m_statusName = value; }
        }

        private SeverityLevel m_severity;

        public SeverityLevel Severity
        {
            get { return m_severity; }
            set { m_severity = value; }
        }

        private DateTimeEx m_date;

        public DateTimeEx Date
        {
            get { return m_date; }
            set { m_date = value; }
        }

        private NotifyChangeStatusAction m_action;

        public NotifyChangeStatusAction Action
        {
            get { return m_action; }
            set { m_action = value; }
        }

        private UserComments m_comments = null;

        public UserComments Comment
        {
            get { return m_comments; }
            protected set { m_comments = value; }
        }

        private ExtendedTextMessage m_extendedNote;

        public ExtendedTextMessage ExtendedNote
        {
            get { return m_extendedNote; }
            set { m_extendedNote = value; }
        }

        private GPSInfo m_gps;

        public GPSInfo Gps
        {
            get { return m_gps; }
            set { m_gps = value; }
        }

        private String m_address = String.Empty;

        public String Address
        {
            get { return m_address; }
            set { m_address = value; }
        }

        private String m_notifyData = String.Empty;

        public String NotifyData
        {
            get { return m_notifyData; }
            set { m_notifyData = value; }
        }

        public Guid MasterStationId { get; set; } = Guid.Empty;

        public string MasterStationName { get; set; } = string.Empty;

        public NotifyChangeStatusMessage(BinaryReader reader)
            : base()
        {
            this.Deserialize(reader);
        }

        public NotifyChangeStatusMessage(Int32 deviceId, String deviceName, Int32 userId, String userName,
            SeverityLevel severity, String statusName, String statusCaption, NotifyChangeStatusAction action, GPSInfo gps)
        {
            m_deviceId = deviceId;
            m_deviceName = deviceName;
            m_userId = userId;
            m_userName = userName;
            m_severity = severity;
            m_statusName = statusName;
            // Unlike the StatusCaption setter, the constructor stores the caption untrimmed and
            // leaves the cache null.
            m_statusCaption = statusCaption;
            m_action = action;
            // Stamps the date at construction. The position always gets its own GPSInfo tied to
            // this device, with the passed values copied in through Update, so m_gps is set even
            // when gps is null.
            m_date = DateTimeEx.Now;
            m_gps = new GPSInfo(m_deviceId);
            if (gps != null)
                m_gps.Update(gps);

        }

        public NotifyChangeStatusMessage()
        {

        }

        /// <summary>
        /// Writes ID directly rather than calling base.Serialize, and holds the object's lock while
        /// writing. The order must match Deserialize. The optional comment and extended note each
        /// follow a presence flag, the GPS date and coordinates are written without one, and the
        /// master station GUID takes 16 bytes.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                writer.Write(this.ID);
                writer.Write(m_notifyId);
                writer.Write(m_deviceId);
                writer.Write(m_deviceName);
                writer.Write(m_userId);
                writer.Write(m_userName);
                DateTimeExExtensions.Write(writer, m_date);
                writer.Write((Byte)m_action);
                writer.Write((Byte)m_severity);
                writer.Write(m_statusName);
                writer.Write(m_statusCaption);
                writer.Write(m_comments != null);
                if (m_comments != null)
                    m_comments.Serialize(writer);
                // GPS is written without a presence flag, so this relies on m_gps having been set,
                // as the device-data constructor and Deserialize do.
                DateTimeExExtensions.Write(writer, m_gps.InfoDate);
                writer.Write(m_gps.Latitude);
                writer.Write(m_gps.Longitude);

                writer.Write(m_extendedNote != null);
                if (m_extendedNote != null)
                    m_extendedNote.Serialize(writer);
                writer.Write(m_address);
                // A null NotifyData is stored as an empty string, so it reads back as empty rather
                // than null.
                writer.Write(m_notifyData ?? string.Empty);
                writer.Write(MasterStationId.ToByteArray());
                writer.Write(MasterStationName);
            }
        }

        /// <summary>
        /// Mirrors Serialize field for field, so any change to either order breaks streams written
        /// by the other. No lock is taken while reading.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            this.ID = reader.ReadInt64();
            m_notifyId = reader.ReadInt64();
            m_deviceId = reader.ReadInt32();
            m_deviceName = reader.ReadString();
            m_userId = reader.ReadInt32();
            m_userName = reader.ReadString();
            m_date = reader.ReadDateTimeEx();
            m_action = (NotifyChangeStatusAction)reader.ReadByte();
            m_severity = (SeverityLevel)reader.ReadByte();
            m_statusName = reader.ReadString();
            m_statusCaption = reader.ReadString();
            m_comments = reader.ReadBoolean() ? new UserComments(reader) : null;
            // C# evaluates arguments left to right, so the date, latitude and longitude are read
            // in the order Serialize wrote them. The position is tied to the device id read
            // earlier in this method.
            m_gps = new GPSInfo(m_deviceId, reader.ReadDateTimeEx(), reader.ReadDouble(), reader.ReadDouble());

            m_extendedNote = reader.ReadBoolean() ? new ExtendedTextMessage(reader) : null;
            m_address = reader.ReadString();
            m_notifyData = reader.ReadString();
            MasterStationId = new Guid(reader.ReadBytes(16));
            MasterStationName = reader.ReadString();
        }

        /// <summary>
        /// Identity is written as a raw Int64, and deserializeId reads it back with ReadInt64.
        /// </summary>
        protected override void serializeId(BinaryWriter writer)
        {
            writer.Write(this.ID);
        }

        protected override void deserializeId(BinaryReader reader)
        {
            this.ID = reader.ReadInt64();
        }

        /// <summary>
        /// Creates the comment collection on first use, so Comment stays null until a comment is
        /// added or one is deserialized.
        /// </summary>
        public void SetComment(UserComment comment)
        {
            if (this.Comment == null)
            {
                this.Comment = new UserComments();
            }

            this.Comment.Comments.Add(comment);
        }

        public static bool DefaultDisplayFilter(NotifyChangeStatusMessage message)
        {
            return DefaultDisplayFilter(message.StatusName, message.Action);
        }

        /// <summary>
        /// Returns false, hiding the change by default, in three cases: Inactive, Lock and Unlock
        /// whatever the action; CallAlert and Status only when the action is Event; and any name in
        /// DeviceStatus.AlarmStatusNames when the action is Set. For example, Lock with any action
        /// gives false, while CallAlert with Set is hidden only if it is listed as an alarm status
        /// name. Name comparison is case-sensitive.
        /// </summary>
        public static bool DefaultDisplayFilter(String statusName, NotifyChangeStatusAction action)
        {
            return !(
                statusName == "Inactive" ||
                statusName == "Lock" ||
                statusName == "Unlock" ||
                (statusName == "CallAlert" && action == NotifyChangeStatusAction.Event) ||
                (statusName == "Status" && action == NotifyChangeStatusAction.Event) ||
                (action == NotifyChangeStatusAction.Set && DeviceStatus.AlarmStatusNames.Contains(statusName))
            );
        }

        public override BelneLin.Common.ObjectType ObjectType
        {
            get { return BelneLin.Common.ObjectType.NotifyChangeStatusMessage; }
        }

        /// <summary>
        /// Orders two status-change messages by Date. A null other returns -1, and any other type
        /// falls back to the base comparison.
        /// </summary>
        protected override int CompareByFields(IObjectBase<Int64> other)
        {
            if (other == null)
                return -1;
            if (other is NotifyChangeStatusMessage)
                return m_date.CompareTo((other as NotifyChangeStatusMessage).Date);
            return base.CompareByFields(other);
        }
    }
}
