/*
 * Represents one notification of a given class and type. It carries sender and recipient contacts,
 * text, time, device, group and user ids, delivery state, audio record id, master station,
 * optional position, beacon data, extended note and comments. Instances are built from a report
 * data row, from a binary stream, from class and type values, or empty. They are written back
 * through a fixed binary layout that Deserialize reads in the same order. Equality and hashing
 * follow NotifyID while sorting follows Date, and DefaultDisplayFilter picks which classes and
 * types are shown by default.
 */
using CylaVan.Objects.Beacons;
using CylaVan.Objects.Map;
using CylaVan.Objects.Properties;
using BelneLin.Common;
using BelneLin.Logic.Utils;
using BelneLin.Objects;
using BelneLin.Reporting;
using GALVETIX.Time;
using System;
using System.IO;
using GALVETIX.Lock;

namespace CylaVan.Objects.Messages
{
    public class NotifyMessage : ObjectBase<Int64>
    {
        private Boolean m_isOut;

        public Boolean IsOut
        {
            get { return m_isOut; }
            set { m_isOut = value; }
        }

        private NotifyClass m_notifyClass;

        public NotifyClass NotifyClass
        {
            get { return m_notifyClass; }
            set { m_notifyClass = value; }
        }

        private NotifyTypes m_notifyType;

        public NotifyTypes NotifyType
        {
            get { return m_notifyType; }
            set { m_notifyType = value; }
        }

        private string m_notifyData = String.Empty;

        public string NotifyData
        {
            get { return m_notifyData; }
            set { m_notifyData = value; }
        }

        #region Information

        /// <summary>
        /// Stays -1 until a constructor, Deserialize or the setter assigns it. Equality and hash
        /// codes use this value rather than ID.
        /// </summary>
        protected Int64 m_notifyId = -1;

        public Int64 NotifyID
        {
            get { return m_notifyId; }
            set { m_notifyId = value; }
        }

        private SeverityLevel m_severity;

        public SeverityLevel Severity
        {
            get { return m_severity; }
            set { m_severity = value; }
        }

        /// <summary>
        /// The sender defaults to an empty None contact, and the setter replaces null with the same
        /// default, so Sender can read Caption without a null check.
        /// </summary>
        private ContactInfo m_senderContact = new ContactInfo(ContactTypes.None, 0, String.Empty);

        public String Sender
        {
            get { return m_senderContact.Caption; }
        }

        public ContactInfo SenderContact
        {
            get { return m_senderContact; }
            set
            {
                if (value == null)
                    value = new ContactInfo(ContactTypes.None, 0, String.Empty);

                m_senderContact = value;
            }
        }

        /// <summary>
        /// The recipient defaults to a Masked contact captioned with Resources.Text_All, and null
        /// assignments fall back to that same contact.
        /// </summary>
        private ContactInfo m_recipientContact = new ContactInfo(ContactTypes.Masked, 0, Resources.Text_All);

        public String Recipient
        {
            get { return m_recipientContact.Caption; }
        }

        public ContactInfo RecipientContact
        {
            get { return m_recipientContact; }
            set
            {
                if (value == null)
                    value = new ContactInfo(ContactTypes.Masked, 0, Resources.Text_All);

                m_recipientContact = value;
            }
        }

        /// <summary>
        /// Keeps the text as received; m_modifiedText caches its ISO-date-converted form, and null
        /// there means Text converts again on its next read.
        /// </summary>
        private string m_text = String.Empty;
        private string m_modifiedText;

        public String Text
        {
            get
            {
                // An empty converted result does not count as cached, so it is recomputed next
                // time.
                if (!String.IsNullOrEmpty(m_modifiedText))
                    return m_modifiedText;

                m_modifiedText = UnitConverter.ReplaceIsoDate(m_text, false);

                return m_modifiedText;

            }
            // Trims the stored text and clears the cache so Text reflects the new value.
            set { m_text = value.Trim(); m_modifiedText = null; }
        }

        /// <summary>
        /// Содержит текст, который приходит по радиоканалу
        /// </summary>
        public String RawText
        {
            get { return m_text; }
        }

        /// <summary>
        /// Содержит только имя абонента из "Имя (Number)", если тип (NotifyClass) - Voice
        /// </summary>
        public String CallName
        {
            // Returns empty for any class other than Voice. Otherwise it starts from the converted
            // Text, not the raw text.
            get
            {
                if (m_notifyClass != NotifyClass.Voice)
                    return string.Empty;

                String callerName = this.Text;
                // When the text ends with ')', it is cut at the last '(' and trimmed, so "Dispatch
                // (1001)" gives "Dispatch".
                if (callerName.EndsWith(")"))
                {
                    var pos = callerName.LastIndexOf('(');
                    // The pos > 0 check keeps text that starts with '(' whole, so "(1001)" is
                    // returned unchanged. Text without a closing bracket is returned as it is.
                    if (pos > 0)
                    {
                        callerName = callerName.Substring(0, pos).Trim();
                    }
                }
                return callerName;
            }
        }

        /// <summary>
        /// Starts at DateTimeEx.MinValue until a constructor, Deserialize or the setter assigns a
        /// date.
        /// </summary>
        private DateTimeEx m_date = DateTimeEx.MinValue;

        /// <summary>
        /// Null after the parameterless constructor. The row and class-type constructors create it
        /// with device id 0. Deserialize sets it only when the stream's presence flag is true.
        /// </summary>
        public GPSInfo Gps { get; set; }
        public BeaconInfo BeaconInfo { get; set; }
        public DateTimeEx Date
        {
            get { return m_date; }
            set { m_date = value; }
        }

        private Int32 m_deviceID = -1;

        public Int32 DeviceID
        {
            get { return m_deviceID; }
            set { m_deviceID = value; }
        }

        /// <summary>
        /// These ids default to -1, and the report-row constructor sets only DeviceID, so radio
        /// group, user and user group stay at -1 for rows.
        /// </summary>
        private Int32 m_radioGroupID = -1;

        public Int32 RadioGroupID
        {
            get { return m_radioGroupID; }
            set { m_radioGroupID = value; }
        }

        private Int32 m_userID = -1;

        public Int32 UserID
        {
            get { return m_userID; }
            set { m_userID = value; }
        }

        private Int32 m_userGroupID = -1;

        public Int32 UserGroupID
        {
            get { return m_userGroupID; }
            set { m_userGroupID = value; }
        }

        private Boolean m_isDelivered;

        public Boolean IsDelivered
        {
            get { return m_isDelivered; }
            set { m_isDelivered = value; }
        }

        private string m_audioRecordID = String.Empty;

        public string AudioRecordID
        {
            get { return m_audioRecordID; }
            set { m_audioRecordID = value; }
        }

        private string m_filesDirectory = string.Empty;

        public string FilesDirectory
        {
            get { return m_filesDirectory; }
            set { m_filesDirectory = value; }
        }

        private Guid m_masterStationId = Guid.Empty;

        public Guid MasterStationId
        {
            get { return m_masterStationId; }
            set { m_masterStationId = value; }
        }

        private string m_masterStationName = string.Empty;

        public string MasterStationName
        {
            get { return m_masterStationName; }
            set { m_masterStationName = value; }
        }

        private UserComments m_comments = null;

        public UserComments Comment
        {
            get { return m_comments; }
            protected set { m_comments = value; }
        }
        
        #endregion //Information

        #region Object Overrides

        public override BelneLin.Common.ObjectType ObjectType
        {
            get { return BelneLin.Common.ObjectType.NotifyMessage; }
        }

        /// <summary>
        /// Sorts two NotifyMessages by Date alone. A null other returns -1, and anything else falls
        /// back to the base comparison.
        /// </summary>
        protected override int CompareByFields(IObjectBase<Int64> other)
        {
            if (other == null)
                return -1;
            if (other is NotifyMessage)
                return m_date.CompareTo((other as NotifyMessage).Date);
            return base.CompareByFields(other);
        }

        /// <summary>
        /// Two messages are equal when their NotifyIDs match, whatever their other fields, so two
        /// messages still at the default -1 compare equal. GetHashCode uses the same value, so
        /// hashed collections agree with Equals.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj is NotifyMessage)
                return m_notifyId.Equals((obj as NotifyMessage).m_notifyId);
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return m_notifyId.GetHashCode();
        }
        
        /// <summary>
        /// Returns the raw text, not the date-converted Text.
        /// </summary>
        public override String ToString()
        {
            return m_text;
        }

        #endregion

        #region Ctor creators
        /// <summary>
        /// Create object from a report data record
        /// </summary>
        /// <param name="record"></param>
        public NotifyMessage(ReportDataRecord record)
            :
            base()
        {
            // Each column is converted from the row. NotifyID goes through Convert.ToInt32 before
            // widening to Int64, and the text and contact strings are trimmed before use.
            m_notifyId = Convert.ToInt32(record["id"]);
            this.m_notifyClass = (NotifyClass)Convert.ToInt32(record["protocol"]);
            this.m_isOut = Convert.ToBoolean(record["is_out"]);
            this.m_severity = (SeverityLevel)(Convert.ToInt32(record["severity"]));
            this.m_senderContact = ContactInfo.Parse(record["sender_contact"].ToString().Trim());
            this.m_recipientContact = ContactInfo.Parse(record["recipient_contact"].ToString().Trim());
            this.m_text = record["text"].ToString().Trim();
            this.m_date = (DateTimeEx)record["date"];
            this.m_deviceID = Convert.ToInt32(record["device_id"]);
            this.m_isDelivered = Convert.ToBoolean(record["is_delivered"]);
            m_audioRecordID = record["audio_record_id"].ToString();
            m_notifyType = (NotifyTypes)Convert.ToInt32(record["message_type"]);
            m_notifyData = record["message_data"].ToString();

            // A master_station_id that is not a Guid, including a database null, becomes
            // Guid.Empty.
            if (record["master_station_id"] is Guid)
            {
                m_masterStationId = (Guid)record["master_station_id"];
            }
            else
            {
                m_masterStationId = Guid.Empty;
            }
            m_masterStationName = record["master_station_name"].ToString();

            // DBNull.ToString() yields an empty string, so a null or blank comment column leaves
            // Comment null. Only non-blank text is parsed as XML.
            if (record["comment"].ToString().Trim() != String.Empty)
            {
                this.m_comments = new UserComments();
                this.m_comments.LoadXml(record["comment"].ToString().Trim());
            }

            if (record["extended_note"] != DBNull.Value)
            {
                this.ExtendedNote = ExtendedTextMessage.ConvertFromByteArray((Byte[])record["extended_note"]);
            }

            // Gps is always created here with device id 0. The date and coordinates are filled
            // only when gps_date is not null, so a row without a position keeps the GPSInfo
            // defaults.
            this.Gps = new GPSInfo(0);
            if (!(record["gps_date"] is DBNull))
            {
                this.Gps.InfoDate = (DateTimeEx)record["gps_date"];
                this.Gps.Latitude = (Double)record["latitude"];
                this.Gps.Longitude = (Double)record["longitude"];
            }

            // Parses the beacon from the column's string form when present; otherwise BeaconInfo
            // stays null.
            if (!(record["beacon_info"] is DBNull))
            {
                var str = record["beacon_info"].ToString();
                this.BeaconInfo = new BeaconInfo(str);
            }
        }

        /// <summary>
        /// Written and read behind a presence flag in Serialize and Deserialize, and null when the
        /// row or stream has no note.
        /// </summary>
        public ExtendedTextMessage ExtendedNote { get; set; }

        /// <summary>
        /// Create object from binary stream
        /// </summary>
        /// <param name="reader"></param>
        public NotifyMessage(BinaryReader reader)
            :
            base()
        {
            this.Deserialize(reader);
        }

        public NotifyMessage(Boolean isOut, NotifyClass notifyClass, NotifyTypes notifyType)
            :
            base()
        {

            m_isOut = isOut;
            m_notifyClass = notifyClass;
            m_notifyType = notifyType;
            // Creating Gps here means Serialize writes a position block for these messages.
            this.Gps = new GPSInfo(0);
        }

        public NotifyMessage()
            :
            base()
        {
        }

        #endregion

        /// <summary>
        /// Creates the comment collection on first use, so Comment stays null until a comment is
        /// added, loaded or deserialized.
        /// </summary>
        public void SetComment(UserComment comment)
        {
            if (this.m_comments == null)
            {
                this.m_comments = new UserComments();
            }

            this.m_comments.Comments.Add(comment);
        }

        public static bool DefaultDisplayFilter(NotifyMessage message)
        {
            return DefaultDisplayFilter(message.NotifyClass, message.NotifyType, message.Severity);
        }

        /// <summary>
        /// Returns true for every User, Voice and TextMessages notification. System ones pass only
        /// when severity is at least Warning or the type is one of the six listed, and any other
        /// class is hidden. For example, a System notification of an unlisted type with severity
        /// below Warning gives false.
        /// </summary>
        public static bool DefaultDisplayFilter(NotifyClass notifyClass, NotifyTypes notifyType, SeverityLevel severity)
        {
            return (
                notifyClass == NotifyClass.User ||
                notifyClass == NotifyClass.Voice ||
                notifyClass == NotifyClass.TextMessages ||
                (notifyClass == NotifyClass.System && severity >= SeverityLevel.Warning) ||
                (notifyClass == NotifyClass.System && notifyType == NotifyTypes.CallAlert) ||
                (notifyClass == NotifyClass.System && notifyType == NotifyTypes.LockRadio) ||
                (notifyClass == NotifyClass.System && notifyType == NotifyTypes.UnlockRadio) ||
                (notifyClass == NotifyClass.System && notifyType == NotifyTypes.StatusReceive) ||
                (notifyClass == NotifyClass.System && notifyType == NotifyTypes.EventManagementMessage) ||
                (notifyClass == NotifyClass.System && notifyType == NotifyTypes.PolicyLoneWorkerDispatcher)
            );
        }

        #region Serializing

        /// <summary>
        /// Calls base.Serialize first, then writes the fields under the object's lock in the exact
        /// order Deserialize reads them. Comment, ExtendedNote, Gps and BeaconInfo each follow a
        /// bool presence flag so null values round-trip. ShowAlways comes last, and a null
        /// NotifyData is written as empty.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write((Int32)m_notifyClass);
                writer.Write(m_isOut);
                writer.Write(m_notifyId);
                writer.Write((Int32)m_severity);
                m_senderContact.Serialize(writer);
                m_recipientContact.Serialize(writer);
                writer.Write(m_text);
                DateTimeExExtensions.Write(writer, m_date);
                writer.Write(m_deviceID);
                writer.Write(m_radioGroupID);
                writer.Write(m_userID);
                writer.Write(m_userGroupID);
                writer.Write(m_isDelivered);
                writer.Write(m_audioRecordID);
                writer.Write((Int32)m_notifyType);
                writer.Write(m_masterStationId.ToByteArray());
                writer.Write(m_masterStationName);
                writer.Write(m_notifyData ?? string.Empty);
                writer.Write(this.Comment != null);
                this.Comment?.Serialize(writer);
                writer.Write(this.ExtendedNote != null);
                this.ExtendedNote?.Serialize(writer);
                writer.Write(this.Gps != null);
                if (this.Gps != null)
                {
                    DateTimeExExtensions.Write(writer, this.Gps.InfoDate);
                    writer.Write(this.Gps.Latitude);
                    writer.Write(this.Gps.Longitude);
                }
                writer.Write(this.BeaconInfo != null);
                this.BeaconInfo?.Serialize(writer);
                writer.Write(ShowAlways);
            }
        }

        /// <summary>
        /// Reads in Serialize's order, so any field added there must be added here at the same
        /// position.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            this.m_notifyClass = (NotifyClass)reader.ReadInt32();
            this.m_isOut = reader.ReadBoolean();
            this.m_notifyId = reader.ReadInt64(); // notice m_notifyId its out of sequence of property def
            this.m_severity = (SeverityLevel)reader.ReadInt32();
            this.m_senderContact = new ContactInfo(reader);
            this.m_recipientContact = new ContactInfo(reader);
            this.m_text = reader.ReadString().Trim();
            // Clears the cached converted text so Text reflects the newly read value rather than
            // an earlier conversion.
            m_modifiedText = null;
            this.m_date = reader.ReadDateTimeEx();
            this.m_deviceID = reader.ReadInt32();
            this.m_radioGroupID = reader.ReadInt32();
            this.m_userID = reader.ReadInt32();
            this.m_userGroupID = reader.ReadInt32();
            this.m_isDelivered = reader.ReadBoolean();
            m_audioRecordID = reader.ReadString();
            m_notifyType = (NotifyTypes)reader.ReadInt32();
            m_masterStationId = new Guid(reader.ReadBytes(16));
            m_masterStationName = reader.ReadString();
            m_notifyData = reader.ReadString();
            this.Comment = reader.ReadBoolean() ? new UserComments(reader) : null;
            this.ExtendedNote = reader.ReadBoolean() ? new ExtendedTextMessage(reader) : null;
            if (reader.ReadBoolean())
            {
                // Arguments evaluate left to right, so date, latitude and longitude are consumed
                // in the written order. The device id is 0, as in the other constructors, and Gps
                // is left as it was when the flag is false.
                Gps = new GPSInfo(0, reader.ReadDateTimeEx(), reader.ReadDouble(), reader.ReadDouble());
            }
            if (reader.ReadBoolean())
            {
                BeaconInfo = new BeaconInfo(reader);
            }

            this.ShowAlways = reader.ReadBoolean();
        }

        /// <summary>
        /// Writes the Int64 ID, which deserializeId reads back with ReadInt64.
        /// </summary>
        protected override void serializeId(BinaryWriter writer)
        {
            writer.Write(ID);
        }

        protected override void deserializeId(BinaryReader reader)
        {
            ID = reader.ReadInt64();
        }

        #endregion

        /// <summary>
        /// Defaults to false and is carried through binary serialization, where it is the last
        /// field. The row constructor never sets it.
        /// </summary>
        public bool ShowAlways { get; set; }
    }
}
